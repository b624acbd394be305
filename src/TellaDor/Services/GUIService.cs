/*
 * Collects screens as they register and hides them all on request; a screen registered twice is
 * kept and hidden twice.
 */
using System.Collections.Generic;
using TellaDor.HUD;

namespace TellaDor.Services
{
    public class GUIService : IGUIService
    {
        private readonly List<IHScreen> _screens = new List<IHScreen>();

        public void AddScreen(IHScreen screen) => _screens.Add(screen);

        public void HideAllScreens()
        {
            foreach (IHScreen screen in _screens)
            {
                screen.Hide();
            }
        }
    }
}
