/*
 * Base for panels that follow telemetry. Values come from the injected telemetry service, falling
 * back to the given default when absent. Each frame the engine-running flag is compared with its
 * last seen value, so DisplayIndicators runs only on a change, while ShowComponent forces the
 * indicators to the current state.
 */
using TellaDor.Services;
using TellaDor.Services.Telemetry;
using Zenject;

namespace TellaDor.HUD
{
    public abstract class GenericPanelHandlerPI : AbstractHComponent
    {
        [Inject]
        protected ITelemetryService _telemetryService;

        /// <summary>
        /// Starts false, so an engine already running at the first Update triggers
        /// DisplayIndicators(true).
        /// </summary>
        private bool _engineRunning;

        public bool Initialized { get; protected set; }

        protected bool IsEngineRunning => GetValue(TelemetryId.EngineRunning, false);

        protected bool IsInitialAnimation => GetValue(TelemetryId.InitialAnimation, false);

        protected int KeyState => GetValue(TelemetryId.KeyState, 0);

        protected T GetValue<T>(TelemetryId id, T defaultValue)
        {
            T value;
            return _telemetryService.TryGetValue(id, out value) ? value : defaultValue;
        }

        public override void ShowComponent(object screenData) => ForceDisplayIndicators(IsEngineRunning);

        protected abstract void DisplayIndicators(bool state);

        protected abstract void ForceDisplayIndicators(bool state);

        protected virtual void Update()
        {
            if (_engineRunning != IsEngineRunning)
            {
                _engineRunning = IsEngineRunning;
                DisplayIndicators(_engineRunning);
            }
        }
    }
}
