/*
 * Behaviour that forwards each chains on or off request to OnChains listeners without storing the
 * state.
 */
using System;
using UnityEngine;

namespace VehicleDynamics
{
    public class Chains : MonoBehaviour
    {
        public event Action<bool> OnChains;

        public void SetChains(bool enabled)
        {
            if (ObjectUtil.IsNotNull(OnChains))
            {
                OnChains(enabled);
            }
        }
    }
}
