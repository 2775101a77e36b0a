/*
 * An empty view model that only inherits the base title, busy flag and REST client.
 */
using DravaTia.ViewModels;

namespace DravaTia.Services
{
    public class NavigationMenu : BaseViewModel
    {
        public NavigationMenu()
        {
        }
    }
}
