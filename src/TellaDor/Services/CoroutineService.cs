using System.Collections.Generic;
using UnityEngine;

namespace TellaDor.Services
{
    /// <summary>
    /// Runs routines on this component, so they stop when it is disabled or destroyed.
    /// </summary>
    public class CoroutineService : MonoBehaviour, ICoroutineService
    {
        public void StartCoroutine(object owner, IEnumerator<float> routine) => base.StartCoroutine(routine);
    }
}
