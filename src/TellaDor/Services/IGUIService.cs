using TellaDor.HUD;

namespace TellaDor.Services
{
    public interface IGUIService
    {
        void AddScreen(IHScreen screen);
        void HideAllScreens();
    }
}
