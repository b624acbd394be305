/*
 * Locks its Toggle against interaction for time seconds and then unlocks it; deactivating the
 * object stops the coroutine, so OnDisable restores interactability.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace TellaDor.HUD
{
    public class HCOM_PI_Value : MonoBehaviour
    {
        public float time;

        public void ActivateToggleForTime() => StartCoroutine(KeepNotInteractable(GetComponent<Toggle>()));

        private IEnumerator KeepNotInteractable(Toggle toggle)
        {
            toggle.interactable = false;
            yield return new WaitForSeconds(time);
            toggle.interactable = true;
        }

        private void OnDisable() => GetComponent<Toggle>().interactable = true;
    }
}
