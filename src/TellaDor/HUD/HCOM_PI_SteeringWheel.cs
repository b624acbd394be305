/*
 * Drives a steering-wheel panel from the SteerPosition telemetry value, using a
 * SteeringWheelHandler built from the descriptor to rotate the wheel and write the degrees text.
 * Update polls the telemetry service each frame and redraws only when the value changes, while the
 * display callbacks push the current value every time. If the value is unavailable, the panel is
 * hidden and the component disabled.
 */
using TellaDor.Services.Telemetry;
using UnityEngine;

namespace TellaDor.HUD
{
    public class HCOM_PI_SteeringWheel : GenericPanelHandlerPI
    {
        private HDES_PI_SteeringWheel _descriptor;

        private SteeringWheelHandler _steeringWheelHandler;
        /// <summary>
        /// Last steering value drawn. It starts at 0, so a first reading of exactly 0 does not
        /// trigger a redraw from Update.
        /// </summary>
        private float _position;

        public override void InitializeComponent(IHScreen screen, IHComponentDescriptor descriptor)
        {
            _descriptor = (HDES_PI_SteeringWheel)descriptor;
            _steeringWheelHandler = new SteeringWheelHandler(_descriptor);

            base.InitializeComponent(screen, descriptor);
            this.Initialized = true;
        }

        protected override void DisplayIndicators(bool state)
        {
            SetValues();
        }

        protected override void ForceDisplayIndicators(bool state)
        {
            SetValues();
        }

        private void SetValues()
        {
            OnSteerPosition(this.GetValue<float>(TelemetryId.SteerPosition, 0f));
        }

        private void OnSteerPosition(float data)
        {
            // Each output is drawn only if its descriptor element exists, so a panel may carry
            // just the wheel or just the text.
            if (ObjectUtil.IsNotNull(_descriptor.WheelImage))
            {
                _steeringWheelHandler.SetWheelPosition(data);
            }

            if (ObjectUtil.IsNotNull(_descriptor.DegreesText))
            {
                _steeringWheelHandler.SetDegreesText(data);
            }
        }

        protected override void Update()
        {
            if (!this.Initialized)
            {
                return;
            }

            float position;

            if (_telemetryService.TryGetValue(TelemetryId.SteerPosition, out position))
            {
                if (_position != position)
                {
                    _position = position;
                    OnSteerPosition(_position);
                }
            }
            else
            {
                // Missing telemetry is treated as final: once the component is disabled, Unity
                // stops calling Update, so the panel stays hidden until the component is
                // re-enabled.
                _descriptor.Panel.SetActive(false);
                this.enabled = false;
            }
        }
    }
}
