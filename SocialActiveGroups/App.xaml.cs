/*
 * Application entry class: loads the XAML resources and sets TabbedPage1 as the root page. The
 * lifecycle overrides do nothing.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SocialActiveGroups
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            MainPage = new TabbedPage1();
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
