using System;
using Xamarin.Forms;
using Xunit;

namespace SocialActiveGroups.Tests
{
    public class AddGroupTests : PhoneTest
    {
        public AddGroupTests(Directory directory) : base(directory)
        {
            phone.Start();
            // Do takes everything after "tab " as the title, so a title with a space still
            // matches.
            phone.Do("tab Add Group");
        }

        string Field(string name) => phone.Tabs.CurrentPage.FindByName<Entry>(name).Text;

        void Add(string name, string url)
        {
            phone.Do("type txtgroupname " + name);
            phone.Do("type txturl " + url);
            phone.Do("tap AddButton");
        }

        [Fact]
        public void PostsGroupWithChosenCategoryAndClearsFields()
        {
            var name = Unique("Cooks");
            phone.Do("pick CategoriesPicker Jobs");
            Add(name, "https://chat.whatsapp.com/AbC");

            // The post completes asynchronously, so the test polls until both fields are empty
            // before it reads the alert and the directory.
            Until(() => Field("txtgroupname") == "" && Field("txturl") == "");
            Assert.Contains("[Hey !] Groups Successfully Added (Alright)", Seen());
            Assert.Contains(directory.Groups(), g => g.Name == name && g.Url == "https://chat.whatsapp.com/AbC" && g.Category == "Jobs");
        }

        /// <summary>
        /// The WhatsApp prefix is expected to match whatever its case, and a t.me link is expected
        /// to pass over plain http.
        /// </summary>
        [Theory]
        [InlineData("HTTPS://CHAT.WHATSAPP.COM/AbC")]
        [InlineData("http://t.me/runners")]
        public void AcceptsWhatsAppPrefixInAnyCaseAndTelegramHost(string url)
        {
            var name = Unique("Runners");
            Add(name, url);

            Until(() => Seen().Contains("Groups Successfully Added"));
            Assert.Contains(directory.Groups(), g => g.Name == name && g.Url == url);
        }

        /// <summary>
        /// These cover a subdomain of t.me, a foreign host and a non-http scheme. The assertions
        /// run without waiting, so the refusal must already be printed when the tap returns.
        /// </summary>
        [Theory]
        [InlineData("https://news.t.me/runners")]
        [InlineData("https://example.com/runners")]
        [InlineData("ftp://t.me/runners")]
        public void RefusesOtherLinksAndClearsTheLinkOnly(string url)
        {
            var name = Unique("Runners");
            Add(name, url);

            Assert.Contains("[Alert !] Url Not Valid  (ok)", Seen());
            Assert.Equal(name, Field("txtgroupname"));
            Assert.Equal("", Field("txturl"));
            Assert.DoesNotContain(directory.Groups(), g => g.Name == name);
        }

        /// <summary>
        /// A name of one space has to count as blank, just like an empty link.
        /// </summary>
        [Theory]
        [InlineData(" ", "https://t.me/runners")]
        [InlineData("Runners", "")]
        public void RefusesBlankFields(string name, string url)
        {
            Add(name, url);

            Assert.Contains("[Alert !] Please Fill All Fields (ok)", Seen());
        }

        [Fact]
        public void RefusesWhenOffline()
        {
            var name = Unique("Runners");
            // This only lasts for this test, because each new Phone sets the network back to
            // Internet in its constructor.
            phone.Do("network off");
            Add(name, "https://t.me/runners");

            Assert.Contains("[Alert] Internet Connection Not Available ! (ok)", Seen());
            Assert.DoesNotContain(directory.Groups(), g => g.Name == name);
        }

        [Theory]
        [InlineData("/missing")]
        [InlineData(null)]
        public void OtherAnswerThanCreatedOrNoAnswerFailsAndAddWorksAgain(string path)
        {
            WithApi(path == null ? Directory.FreeRoot() : directory.Address + path, () =>
            {
                Add(Unique("Runners"), "https://t.me/runners");
                Until(() => Seen().Contains("[Hey !] Something Went Wrong (ok)") && phone.Tabs.CurrentPage.FindByName<Button>("AddButton").IsEnabled);
            });
        }
    }
}
