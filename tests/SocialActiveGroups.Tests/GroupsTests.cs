using System;
using System.Linq;
using System.Threading;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace SocialActiveGroups.Tests
{
    public class GroupsTests : PhoneTest
    {
        public GroupsTests(Directory directory) : base(directory)
        {
        }

        /// <summary>
        /// The line "3. Runners1a2b3c4d (Join)" gives 3, because the row's button prints as
        /// "(Join)". Splitting into two parts keeps names that contain ". ". FirstOrDefault gives 0
        /// when no line matches.
        /// </summary>
        int Row(string name) => phone.Screen().Split(Environment.NewLine)
            .Select(line => line.Split(". ", 2))
            .Where(parts => parts.Length == 2 && parts[1] == name + " (Join)")
            .Select(parts => int.Parse(parts[0])).FirstOrDefault();

        [Fact]
        public void ListsDirectoryGroupsByNameInOrder()
        {
            var first = Unique("First");
            var second = Unique("Second");
            directory.Post(first, "https://t.me/first");
            directory.Post(second, "https://t.me/second");
            phone.Start();

            Until(() => Row(second) > 0);
            // The directory keeps its groups in posting order, so two consecutive posts must show
            // as adjacent rows.
            Assert.Equal(Row(first) + 1, Row(second));
        }

        [Fact]
        public void RefreshShowsNewGroupWithIndicatorOnUntilListIsIn()
        {
            var before = Unique("Before");
            var after = Unique("After");
            directory.Post(before, "https://t.me/before");
            phone.Start();
            Until(() => Row(before) > 0);
            directory.Post(after, "https://t.me/after");
            var list = phone.Tabs.CurrentPage.FindByName<ListView>("GroupsDisplay_listview");
            var refreshingWhenListCame = false;
            // This records whether the indicator was still on when the new items arrived, so the
            // test shows the indicator is switched off only after the list is in.
            list.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == "ItemsSource")
                    refreshingWhenListCame = list.IsRefreshing;
            };

            // A group posted after start must not show until a refresh.
            Assert.Equal(0, Row(after));
            phone.Do("refresh");
            Until(() => Row(after) > 0 && !list.IsRefreshing);
            Assert.True(refreshingWhenListCame);
        }

        [Fact]
        public void FailedRefreshAlertsAndStopsIndicator()
        {
            phone.Start();
            var list = phone.Tabs.CurrentPage.FindByName<ListView>("GroupsDisplay_listview");

            WithApi(Directory.FreeRoot(), () =>
            {
                phone.Do("refresh");
                Until(() => Seen().Contains("[alert] ") && !list.IsRefreshing);
            });
        }

        [Fact]
        public void JoinOpensOnlyHttpLinks()
        {
            var web = Unique("Web");
            var app = Unique("App");
            directory.Post(web, "https://chat.whatsapp.com/Web");
            directory.Post(app, "tg://resolve?domain=app");
            phone.Start();
            Until(() => Row(app) > 0);

            phone.Do("join " + Row(app));
            Assert.DoesNotContain("open ", Seen());
            phone.Do("join " + Row(web));
            Assert.Contains("open https://chat.whatsapp.com/Web", Seen());
        }

        [Fact]
        public void OfflineAtStartAlertsAndFetchesNothing()
        {
            directory.Post(Unique("Unseen"), "https://t.me/unseen");
            // This runs after the Phone constructor has set the network to Internet, so it is what
            // the app sees at start. Nothing marks a fetch that never happens, so the test sleeps
            // instead of polling.
            Connectivity.NetworkAccess = NetworkAccess.None;
            phone.Start();
            Thread.Sleep(500);

            Assert.Contains("[Alert] Internet Connection Not Available ! (ok)", Seen());
            Assert.DoesNotContain("1. ", phone.Screen());
        }
    }
}
