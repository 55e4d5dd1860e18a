/*
 * Shows ListGroup as the first page, inside a NavigationPage so later pages can be pushed onto it.
 */
using Xamarin.Forms;

namespace IPTV
{
    public class App : Application
    {
        public App()
        {
            MainPage = new NavigationPage(new ListGroup());
        }
    }
}
