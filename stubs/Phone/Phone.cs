// Stand-in for the phone: plays the device for Xamarin.Forms on a console, as the Android head
// does on a phone. It prints the screen, shows alerts and takes typed gestures.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using SocialActiveGroups;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    public class Phone : IPlatformServices, ISystemResourcesProvider
    {
        static Phone current;
        readonly TextWriter screen;

        public Phone(TextWriter screen)
        {
            this.screen = screen;
            Connectivity.NetworkAccess = NetworkAccess.Internet;
            if (current != null)
                MessagingCenter.Unsubscribe<Page, AlertArguments>(current, Page.AlertSignalName);
            current = this;
            Device.PlatformServices = this;
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(this);
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, Alert);
        }

        public TabbedPage Tabs { get; private set; }

        public void Start()
        {
            Tabs = (TabbedPage)new App().MainPage;
            Tabs.IsPlatformEnabled = true;
            foreach (var page in Tabs.Children)
            {
                page.IsPlatformEnabled = true;
                foreach (var list in page.Descendants().OfType<ListView>())
                    list.PropertyChanged += (sender, e) =>
                    {
                        if (Tabs.CurrentPage == page && !list.IsRefreshing && (e.PropertyName == "ItemsSource" || e.PropertyName == "IsRefreshing"))
                            Print();
                    };
            }
            Print();
        }

        public void Do(string gesture)
        {
            var words = gesture.Split(' ', 3);
            var page = Tabs.CurrentPage;
            var rest = words.Length > 2 ? words[2] : "";
            switch (words[0])
            {
                case "tab":
                    Tabs.CurrentPage = Tabs.Children.First(p => p.Title == gesture.Substring(4));
                    break;
                case "type":
                    page.FindByName<Entry>(words[1]).Text = rest;
                    break;
                case "pick":
                    var picker = page.FindByName<Picker>(words[1]);
                    picker.SelectedIndex = picker.Items.IndexOf(rest);
                    break;
                case "tap":
                    page.FindByName<Button>(words[1]).SendClicked();
                    break;
                case "refresh":
                    page.Descendants().OfType<ListView>().First().SendRefreshing();
                    break;
                case "join":
                    var row = (ViewCell)page.Descendants().OfType<ListView>().First().TemplatedItems[int.Parse(words[1]) - 1];
                    row.View.Descendants().OfType<Button>().First().SendClicked();
                    break;
                case "network":
                    Connectivity.NetworkAccess = words[1] == "off" ? NetworkAccess.None : NetworkAccess.Internet;
                    break;
            }
            Print();
        }

        public string Screen()
        {
            var tabs = Tabs.Children.Select(p => p == Tabs.CurrentPage ? $"[{p.Title}]" : p.Title);
            var lines = Tabs.CurrentPage.Descendants().SelectMany(Lines);
            return string.Join("  ", tabs) + Environment.NewLine + string.Join(Environment.NewLine, lines);
        }

        IEnumerable<string> Lines(Element element)
        {
            switch (element)
            {
                case Label label: return new[] { label.Text };
                case Entry entry: return new[] { $"{entry.Placeholder}: {entry.Text}" };
                case Picker picker: return new[] { $"{picker.Title}: {picker.SelectedItem}" };
                case Button button: return new[] { $"({button.Text})" };
                case ListView list: return Rows(list);
                default: return new string[0];
            }
        }

        IEnumerable<string> Rows(ListView list)
        {
            for (var i = 0; i < list.TemplatedItems.Count; i++)
                yield return $"{i + 1}. " + string.Join(" ", ((ViewCell)list.TemplatedItems[i]).View.Descendants().SelectMany(Lines));
            if (list.IsRefreshing)
                yield return "(refreshing)";
        }

        void Print()
        {
            lock (screen)
                screen.WriteLine(Screen() + Environment.NewLine);
        }

        void Alert(Page page, AlertArguments alert)
        {
            lock (screen)
                screen.WriteLine($"[{alert.Title}] {alert.Message} ({alert.Cancel})");
            // Every alert is answered at once with false, whereas the Android platform shows a
            // dialog and waits for the user, so code awaiting an alert resumes immediately here.
            alert.SetResult(false);
        }

        public void OpenUriAction(Uri uri)
        {
            lock (screen)
                screen.WriteLine("open " + uri.OriginalString);
        }

        public IResourceDictionary GetSystemResources() => new ResourceDictionary();

        public bool IsInvokeRequired => false;

        /// <summary>
        /// The action runs at once on the calling thread, whereas the Android platform posts it to
        /// the UI thread's looper.
        /// </summary>
        public void BeginInvokeOnMainThread(Action action) => action();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        /// <summary>
        /// Android reports Device.Android here; this stub reports "Phone", so code that checks for
        /// Android takes its other branch.
        /// </summary>
        public string RuntimePlatform => "Phone";

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public Ticker CreateTicker() => throw new NotSupportedException();

        public string GetHash(string input) => throw new NotSupportedException();

        public string GetMD5Hash(string input) => throw new NotSupportedException();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;

        public Color GetNamedColor(string name) => throw new NotSupportedException();

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();

        public void QuitApplication() => throw new NotSupportedException();

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
    }
}
