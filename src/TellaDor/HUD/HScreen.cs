/*
 * Screen root that registers itself with the GUI service when injected, and shows or hides its
 * whole hierarchy.
 */
using TellaDor.Services;
using UnityEngine;
using Zenject;

namespace TellaDor.HUD
{
    public class HScreen : MonoBehaviour, IHScreen
    {
        private bool _initialized;

        [Inject]
        private void Register(IGUIService guiService) => guiService.AddScreen(this);

        public void Show(object screenData)
        {
            gameObject.SetActive(true);
            // Inactive children are included, so components under disabled objects are initialized
            // and shown too.
            AbstractHComponent[] components = GetComponentsInChildren<AbstractHComponent>(true);

            // Initialization happens only on the first Show, and later shows only call
            // ShowComponent; a component whose object has no descriptor receives null.
            if (!_initialized)
            {
                _initialized = true;
                foreach (AbstractHComponent component in components)
                {
                    component.InitializeComponent(this, component.GetComponent<IHComponentDescriptor>());
                }
            }

            foreach (AbstractHComponent component in components)
            {
                component.ShowComponent(screenData);
            }
        }

        public void Hide() => gameObject.SetActive(false);
    }
}
