/*
 * Shows current speed, RPM, average speed and the session's maximum speed from telemetry. Each
 * Update runs the base update and then CheckValues, which polls the telemetry service and redraws
 * a field only when it differs from the cached value; the maximum rises whenever a higher speed
 * arrives. The display callbacks redraw every field, using GetValue for speed and RPM and the
 * cached average and maximum. Current speed and RPM go through SetText, which may blank them
 * depending on engine and key state. Average and maximum show dashes below a threshold of 20.
 */
using TellaDor.Services.Telemetry;
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

namespace TellaDor.HUD
{
    public class HCOM_PI_VelocityRPM : GenericPanelHandlerPI
    {
        private HDES_PI_VelocityRPM _descriptor;

        private float _speed;
        private float _avgSpeed;
        /// <summary>
        /// Highest signed velocity seen so far. It only grows in this class and starts at 0, so the
        /// first positive speed sets it.
        /// </summary>
        private float _maxSpeed;
        private float _rpm;
        /// <summary>
        /// Average and maximum below this value show as dashes, e.g. a maximum of 19.9 shows "---"
        /// while 20 shows "20".
        /// </summary>
        private const float MIN_SPEED_TO_SHOW = 20f;
        private const float DEFAULT_ZERO = 0f;

        public override void InitializeComponent(IHScreen screen, IHComponentDescriptor descriptor)
        {
            _descriptor = (HDES_PI_VelocityRPM)descriptor;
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

        protected void SetValues()
        {
            OnVelocity(this.GetValue<float>(TelemetryId.Velocity, DEFAULT_ZERO));
            OnRPM(this.GetValue<float>(TelemetryId.RPM, DEFAULT_ZERO));
            // Average and maximum come from the cached fields, not from GetValue, so they show
            // whatever CheckValues last stored.
            OnAverageVelocity(_avgSpeed);
            OnMaxVelocity(_maxSpeed);
        }

        private void OnVelocity(float data)
        {
            if (ObjectUtil.IsNotNull(_descriptor.CurrentSpeedText))
            {
                SetText(_descriptor.CurrentSpeedText, data);
            }
        }

        private void OnRPM(float data)
        {
            if (ObjectUtil.IsNotNull(_descriptor.RPMValueText))
            {
                SetText(_descriptor.RPMValueText, data);
            }
        }

        private void OnMaxVelocity(float data)
        {
            if (ObjectUtil.IsNotNull(_descriptor.MaxSpeedText))
            {
                if (data < MIN_SPEED_TO_SHOW)
                {
                    SetEmptyText(_descriptor.MaxSpeedText);
                }
                else
                {
                    SetTextValue(_descriptor.MaxSpeedText, data);
                }
            }
        }

        private void OnAverageVelocity(float data)
        {
            if (ObjectUtil.IsNotNull(_descriptor.AVGSpeedText))
            {
                if (data < MIN_SPEED_TO_SHOW)
                {
                    SetEmptyText(_descriptor.AVGSpeedText);
                }
                else
                {
                    SetTextValue(_descriptor.AVGSpeedText, data);
                }
            }
        }

        private void SetText(Text text, float value)
        {
            // The value is shown when the engine runs, during the initial animation, or when
            // KeyState is 0 with the engine off. Any other key state with the engine off clears
            // the text.
            if (IsEngineRunning || IsInitialAnimation || (KeyState == 0 && !IsEngineRunning))
            {
                SetTextValue(text, value);
            }
            else
            {
                ShutOffDisplay(text);
            }
        }

        internal void SetTextValue(Text text, float value)
        {
            // The RPM field is recognised by reference to its descriptor Text. Both formats print
            // the absolute value rounded to a whole number with no decimals, e.g. -1234.6 gives
            // "1235" and 0.4 gives "0".
            if (text == _descriptor.RPMValueText)
            {
                text.text = Mathf.Abs(value).ToString("###0", CultureInfo.InvariantCulture);
            }
            else
            {
                text.text = Mathf.Abs(value).ToString("##0", CultureInfo.InvariantCulture);
            }
            
        }

        internal void ShutOffDisplay(Text text)
        {
            // An empty string blanks the field completely, unlike SetEmptyText's dashes, which
            // mark a value below the display threshold.
            text.text = string.Empty;
        }

        internal void SetEmptyText(Text text)
        {
            text.text = "---";
        }

        private void CheckValues()
        {
            float avgSpeed;

            // The cache is updated only when TryGetValue succeeds, so a missing average leaves the
            // last one on screen.
            if (_telemetryService.TryGetValue(TelemetryId.AverageVelocity, out avgSpeed) && _avgSpeed != avgSpeed)
            {
                _avgSpeed = avgSpeed;
                OnAverageVelocity(_avgSpeed);
            }

            float rpm;

            if (_telemetryService.TryGetValue(TelemetryId.RPM, out rpm) && _rpm != rpm)
            {
                _rpm = rpm;
                OnRPM(_rpm);
            }

            float speed;

            if (_telemetryService.TryGetValue(TelemetryId.Velocity, out speed))
            {
                if(_speed != speed)
                {
                    _speed = speed;
                    OnVelocity(_speed);
                }

                // The maximum tracks the raw signed speed, so negative speeds never raise it.
                if (speed > _maxSpeed)
                {
                    _maxSpeed = speed;
                    OnMaxVelocity(_maxSpeed);
                }
            }
        }

        protected override void Update()
        {
            if (!this.Initialized)
            {
                return;
            }
            // The base update runs first, and then CheckValues applies any new telemetry.
            base.Update();
            CheckValues();
        }
    }
}
