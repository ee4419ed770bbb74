/*
 * Builds the root tab page with three child pages in fixed order: groups, categories and adding a
 * group.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SocialActiveGroups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabbedPage1 : TabbedPage
    {
        public TabbedPage1()
        {
            InitializeComponent();

            // Creating the Groups page starts its network fetch right away.
            Children.Add(new Groups { Title = "Groups", IconImageSource = "groups.png" });
            Children.Add(new Categories { Title = "Categories", IconImageSource = "categories.png" });
            Children.Add(new AddGroup { Title = "Add Group", IconImageSource = "addlink.png" });
        }
    }
}
