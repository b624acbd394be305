/*
 * Show and hide contract for screens; GUIService uses Hide to close every registered screen.
 */
namespace TellaDor.HUD
{
    public interface IHScreen
    {
        void Show(object screenData);
        void Hide();
    }
}
