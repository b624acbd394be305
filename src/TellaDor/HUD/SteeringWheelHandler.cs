/*
 * Converts a steering value into a wheel rotation and a degrees label, both scaled by the
 * descriptor's MaxValue.
 */
using System.Globalization;
using UnityEngine;

namespace TellaDor.HUD
{
    public class SteeringWheelHandler
    {
        protected HDES_PI_SteeringWheel _descriptor;

        public SteeringWheelHandler(HDES_PI_SteeringWheel descriptor)
        {
            _descriptor = descriptor;
        }

        public void SetWheelPosition(float data)
        {
            if (ObjectUtil.IsNull(_descriptor.WheelImage))
            {
                return;
            }
            // The value is negated before use, e.g. data 0.5 with MaxValue 450 gives a rotation of
            // -225 degrees about Z.
            float angle = -1f * data * _descriptor.MaxValue;

            _descriptor.Target.transform.rotation = Quaternion.Euler(0f, 0f, angle);
        }

        public void SetDegreesText(float data)
        {
            if (ObjectUtil.IsNull(_descriptor.DegreesText))
            {
                return;
            }
            // Rounded and made positive, e.g. data -0.3 with MaxValue 450 gives -135 before
            // rounding and "135" after.
            string degrees = Mathf.Abs(Mathf.RoundToInt(-1f * data * _descriptor.MaxValue)).ToString(CultureInfo.InvariantCulture);

            // Positive data puts the arrow after the number, e.g. "225º  >"; zero or negative data
            // puts it before the number.
            _descriptor.DegreesText.text = (data > 0f) ? degrees + "º  >" : "<  " + degrees + "º";
        }
    }
}
