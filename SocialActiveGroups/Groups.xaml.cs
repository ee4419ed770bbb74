/*
 * Loads a list of groups as JSON from a web endpoint and shows it in a list view, repeating the
 * fetch on pull-to-refresh. Each group has a name and a link, and a button click opens a valid
 * http or https link in the browser.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Newtonsoft.Json;
using System.Net.Http;

namespace SocialActiveGroups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Groups : ContentPage
    {
       
        public Groups()
        {
           
            InitializeComponent();
            try
            {               
                // Only the first fetch depends on connectivity; the refresh command below is wired
                // either way, so pulling down later retries the fetch.
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                   
                    GetGroupsDetailsAsync();
                }
                else
                {
                    DisplayAlert("Alert", "Internet Connection Not Available !", "ok");
                }
                // Pull-to-refresh starts the fetch, which clears the spinner once the new list is in.
                GroupsDisplay_listview.RefreshCommand = new Command(() =>
                {
                     GetGroupsDetailsAsync();

                });
            }
            catch (Exception ex)
            {
                DisplayAlert("alert", ex.Message, "Ok");
                // The alert is not awaited and the exception is rethrown, so a failing constructor
                // still reaches whoever creates the page.
                throw;
            }
            
        }
       
        /// <summary>
        /// Async void, so callers cannot await it; a failed fetch is shown in an alert and stops
        /// the refresh indicator.
        /// </summary>
        private async void GetGroupsDetailsAsync()
        {
            try
            {
				using (HttpClient client = new HttpClient())
				{
					// The ACTIVEGROUPS_API environment variable overrides the built-in address
					// when it is set.
					var json = await client.GetStringAsync(Environment.GetEnvironmentVariable("ACTIVEGROUPS_API") ?? "http://activegroups.example/api/activegroups");
					if (json != null)
					{
						// Expects a JSON array whose objects carry Name and Url, and replaces the
						// whole list rather than merging.
						var groups = JsonConvert.DeserializeObject<List<Groupsdata>>(json);
						GroupsDisplay_listview.ItemsSource = groups;
						GroupsDisplay_listview.IsRefreshing = false;
					}
				}
			}
            catch (Exception ex)
            {
                GroupsDisplay_listview.IsRefreshing = false;
                await DisplayAlert("alert", ex.Message, "Ok");
            }
        }

        private void Urlbutton_Clicked(object sender, EventArgs e)
        {
            // The sender must be a Button with a non-null CommandParameter, or this line throws.
            var url = ((Button)sender).CommandParameter.ToString(); 
            // Relative, malformed or non-web addresses are ignored with no message.
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri)
                || (uri.Scheme != Uri.UriSchemeHttps && uri.Scheme != Uri.UriSchemeHttp))
            {
                return;
            }
            try
            {
                Device.OpenUri(uri);
            }
            catch (Exception ex) when (ex.Message.StartsWith("No Activity found to handle Intent", StringComparison.InvariantCulture))
            {
                Console.WriteLine(ex);
            }
        }
    }
    /// <summary>
    /// One group from the JSON array; property names must match the JSON keys.
    /// </summary>
    public class Groupsdata
    {
        public string Name { get; set; }
        public string Url { get; set; }
    }
}
