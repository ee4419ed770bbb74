using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xunit;

namespace SocialActiveGroups.Tests
{
    // Starts the directory stand-in on a loopback port and points the app at it.
    public class Directory : IDisposable
    {
        public readonly string Address;
        readonly Process service;

        public Directory()
        {
            var root = FreeRoot();
            service = Process.Start("dotnet", new[] { Path.Combine(AppContext.BaseDirectory, "DirectoryService.dll"), "--urls", root });
            Address = root + "/api/activegroups";
            Environment.SetEnvironmentVariable("ACTIVEGROUPS_API", Address);
            // Until gives the service about ten seconds to answer. A refused connection throws
            // HttpRequestException, which counts as not ready yet.
            PhoneTest.Until(() => { try { return Groups() != null; } catch (HttpRequestException) { return false; } });
        }

        // A loopback address that nothing listens on.
        public static string FreeRoot()
        {
            // Port 0 lets the system pick a free port. Stopping the listener leaves nothing
            // listening on it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var root = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return root;
        }

        public List<RootObject> Groups() =>
            JsonConvert.DeserializeObject<List<RootObject>>(new HttpClient().GetStringAsync(Address).Result);

        public void Post(string name, string url) =>
            new HttpClient().PostAsync(Address, new StringContent(JsonConvert.SerializeObject(new RootObject { Name = name, Url = url, Category = "News" }), Encoding.UTF8, "application/json")).Wait();

        public void Dispose() => service.Kill();
    }

    /// <summary>
    /// All the classes in this collection share one Directory. xUnit runs them one at a time, so
    /// the process-wide environment variable and the static network state are never changed by two
    /// tests at once.
    /// </summary>
    [CollectionDefinition("phone")]
    public class PhoneCollection : ICollectionFixture<Directory>
    {
    }

    [Collection("phone")]
    public abstract class PhoneTest
    {
        protected readonly Directory directory;
        protected readonly StringWriter screen = new StringWriter();
        protected readonly Phone.Phone phone;

        protected PhoneTest(Directory directory)
        {
            this.directory = directory;
            phone = new Phone.Phone(screen);
        }

        protected string Seen()
        {
            // Phone locks this same writer while it prints, so a screen is never read half
            // written.
            lock (screen)
                return screen.ToString();
        }

        protected void WithApi(string address, Action job)
        {
            Environment.SetEnvironmentVariable("ACTIVEGROUPS_API", address);
            try
            {
                job();
            }
            finally
            {
                Environment.SetEnvironmentVariable("ACTIVEGROUPS_API", directory.Address);
            }
        }

        /// <summary>
        /// This appends the first 8 hex digits of a new GUID, so "Runners" becomes something like
        /// "Runners3f2a9c1b".
        /// </summary>
        protected static string Unique(string name) => name + Guid.NewGuid().ToString("N").Substring(0, 8);

        public static void Until(Func<bool> done)
        {
            // Up to 100 checks run 100 ms apart, about ten seconds in all. A final check then
            // asserts the condition.
            for (var i = 0; i < 100 && !done(); i++)
                Thread.Sleep(100);
            Assert.True(done());
        }
    }

    public class AppTests : PhoneTest
    {
        public AppTests(Directory directory) : base(directory)
        {
        }

        [Fact]
        public void StartsWithThreeTabsAndCategoriesComingSoon()
        {
            phone.Start();

            Assert.Equal(new[] { "Groups", "Categories", "Add Group" }, phone.Tabs.Children.Select(p => p.Title));
            Assert.Equal(new[] { "groups.png", "categories.png", "addlink.png" }, phone.Tabs.Children.Select(p => ((FileImageSource)p.IconImageSource).File));
            phone.Do("tab Categories");
            Assert.Contains("Comming Soon!", phone.Screen());
        }
    }
}
