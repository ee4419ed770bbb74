/*
 * Android launcher activity that starts the shared app: after the base setup it initialises
 * Xamarin.Essentials, then Xamarin.Forms, and only then builds and loads App, because Forms has to
 * be initialised before any page is created.
 */
using Android.App;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace SocialActiveGroups.Droid
{
    [Activity(Label = "Social Active Groups", Theme = "@style/Theme.AppCompat.Light.DarkActionBar", MainLauncher = true)]
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            Forms.Init(this, savedInstanceState);
            LoadApplication(new App());
        }
    }
}
