/*
 * Base for instructor panels: after base initialization each one checks whether its category is
 * available, and showing does nothing unless overridden.
 */
using UnityEngine.UI;

namespace TellaDor.HUD
{
    public abstract class InstructorHComponent : AbstractHComponent
    {
        public bool Available { get; protected set; }

        public override void InitializeComponent(IHScreen screen, IHComponentDescriptor descriptor)
        {
            base.InitializeComponent(screen, descriptor);
            CheckCategoryAvailability();
        }

        public override void ShowComponent(object screenData)
        {
        }

        protected abstract void CheckCategoryAvailability();

        /// <summary>
        /// The selectable must really be a Toggle, or the cast throws InvalidCastException.
        /// </summary>
        protected void ToggleVisualActivation(Selectable selectable, bool isActive) => ((Toggle)selectable).isOn = isActive;
    }
}
