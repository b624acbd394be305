/*
 * Base for screen components: HScreen calls InitializeComponent once with the sibling descriptor,
 * then ShowComponent on every show.
 */
using UnityEngine;

namespace TellaDor.HUD
{
    public abstract class AbstractHComponent : MonoBehaviour
    {
        public virtual void InitializeComponent(IHScreen screen, IHComponentDescriptor descriptor)
        {
        }

        public abstract void ShowComponent(object screenData);
    }
}
