/*
 * Dust cloud event source: SetEnabled passes this instance and the flag to subscribers, and does
 * nothing when none are attached.
 */
using System;

namespace TellaDor.Services.EnvironmentService
{
    public class DustCloudEnvironment : IEnvironmentEvent
    {
        public event Action<IEnvironmentEvent, bool> OnEnvEvent;

        public void SetEnabled(bool isEnabled)
        {
            if (ObjectUtil.IsNotNull(OnEnvEvent))
            {
                OnEnvEvent(this, isEnabled);
            }
        }
    }
}
