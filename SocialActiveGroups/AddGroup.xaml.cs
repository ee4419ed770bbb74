/*
 * Validates a group name and invite link typed on the page, then posts them with the picked
 * category as JSON to a web API. The click handler checks network access, then non-blank fields,
 * then the link's form. At the first failed check it shows an alert and stops. While a post is in
 * flight the button stays disabled until the reply is handled.
 */
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SocialActiveGroups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddGroup : ContentPage
    {
        public AddGroup()
        {
            InitializeComponent();
        }

        private async void AddButton_Clicked(object sender, EventArgs e)
        {
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                if (!string.IsNullOrWhiteSpace(txtgroupname.Text) && !string.IsNullOrWhiteSpace(txturl.Text))
                {
                    // A WhatsApp link must start with the https invite prefix, in any letter case.
                    // Any other link goes through IsTelegramLink.
                    if (txturl.Text.StartsWith("https://chat.whatsapp.com/", StringComparison.InvariantCultureIgnoreCase) || IsTelegramLink(txturl.Text))
                    {
                        // Disabled before the await so further taps can't start another post while
                        // this one is pending.
                        AddButton.IsEnabled = false;
                        // Newtonsoft's default settings are used, so the JSON keys are the
                        // property names Name, Url and Category.
                        var content = new StringContent(JsonConvert.SerializeObject(new RootObject()
                        {
                            Name = txtgroupname.Text,
                            Url = txturl.Text,
                            Category = CategoriesPicker.SelectedItem.ToString(),


                        }), Encoding.UTF8, "application/json");


                        // Stays null if PostAsync throws, which leads to the failure alert below.
                        HttpResponseMessage result = null;
                        using (HttpClient client = new HttpClient())
                        {
                            try
                            {
                                // The endpoint is read from the ACTIVEGROUPS_API environment
                                // variable, with a fixed address used when it is unset.
                                result = await client.PostAsync(Environment.GetEnvironmentVariable("ACTIVEGROUPS_API") ?? "https://groups.directory.example/api/activegroups", content);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // Only 201 Created counts as success; any other status, including 200, and
                        // a request that fails show the failure alert.
                        if (result?.StatusCode == HttpStatusCode.Created)
                        {
                            await DisplayAlert("Hey !", "Groups Successfully Added", "Alright");
                        }
                        else
                        {
                            await DisplayAlert("Hey !", "Something Went Wrong", "ok");
                        }

                        // Null-conditional because a thrown request leaves no response to dispose.
                        result?.Dispose();
                        // Fields are cleared and the button re-enabled after either outcome.
                        txtgroupname.Text = "";
                        txturl.Text = "";
                        AddButton.IsEnabled = true;
                    }
                    else
                    {
                        await DisplayAlert("Alert !", "Url Not Valid ", "ok");
                        // Only the link is cleared, so the user keeps the name when retrying.
                        txturl.Text = "";
                    }

                }
                else
                {
                    await DisplayAlert("Alert !", "Please Fill All Fields", "ok");

                }
            }
            else
            {
                await DisplayAlert("Alert", "Internet Connection Not Available !", "ok");
            }
        }

        private static bool IsTelegramLink(string text)
        {
            Uri uri;
            return Uri.TryCreate(text, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeHttp)
                && string.Equals(uri.Host, "t.me", StringComparison.OrdinalIgnoreCase);
        }
    }

}
