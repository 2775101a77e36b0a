// Stand-in for the phone platform (Android or iOS with Xamarin.Forms' renderers): it does what the
// platform's Forms.Init and renderers do for this app and no more, starts the real App, prints each
// screen as text and takes typed commands: tap, type, pick, toggle, date, back, quit.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using AiForms.Effects;
using dotMorten.Xamarin.Forms;
using DravaTia;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    public static class Phone
    {
        private static readonly Loop loop = new Loop();
        private static readonly List<Element> elements = new List<Element>();
        private static readonly Dictionary<Span, Label> spanLabels = new Dictionary<Span, Label>();
        private static TextWriter output = Console.Out;
        private static bool initialized;

        public static void Main()
        {
            Setup();
            new App();
            Run(Console.In, Console.Out);
        }

        /// <summary>
        /// The platform's Forms.Init: services, the system resources and the alert dialogs.
        /// </summary>
        public static void Setup()
        {
            if (initialized) return;
            initialized = true;
            Device.PlatformServices = new PlatformServices();
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            MessagingCenter.Subscribe<Page, AlertArguments>(loop, Page.AlertSignalName, (page, alert) =>
            {
                output.WriteLine($"ALERT {alert.Title}: {alert.Message}");
                // Every alert is answered at once with true and the app goes on, where the
                // platform shows a dialog and completes only when the user taps one of its
                // buttons.
                alert.SetResult(true);
            });
        }

        /// <summary>
        /// Shows App.MainPage and runs one command a line until quit or the end of input; each
        /// screen is printed once all the work its command started has finished.
        /// </summary>
        public static void Run(TextReader input, TextWriter writer)
        {
            output = writer;
            SynchronizationContext.SetSynchronizationContext(loop);
            var navigation = (NavigationPage)Application.Current.MainPage;
            navigation.IsPlatformEnabled = navigation.CurrentPage.IsPlatformEnabled = true;
            navigation.Pushed += (sender, e) => e.Page.IsPlatformEnabled = true;
            loop.RunUntilIdle();
            PrintScreen(navigation.CurrentPage);

            string line;
            while ((line = input.ReadLine()) != null)
            {
                var words = line.Trim().Split(' ', 3);
                if (words[0] == "quit") break;
                if (words[0] == "") continue;
                if (!Execute(words))
                {
                    output.WriteLine($"Comando non valido: {line.Trim()}");
                }
                loop.RunUntilIdle();
                PrintScreen(navigation.CurrentPage);
            }
        }

        private static bool Execute(string[] words)
        {
            if (words[0] == "back")
            {
                Application.Current.MainPage.SendBackButtonPressed();
                return true;
            }
            if (words.Length < 2 || !int.TryParse(words[1], out int n) || n < 1 || n > elements.Count) return false;
            var element = elements[n - 1];
            string argument = words.Length > 2 ? words[2] : null;
            switch (words[0], element)
            {
                case ("tap", Button button):
                    ((IButtonController)button).SendClicked();
                    return true;
                case ("tap", Span span):
                    span.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(spanLabels[span]);
                    return true;
                case ("type", InputView inputView) when argument != null:
                    inputView.Text = argument;
                    return true;
                case ("type", AutoSuggestBox box) when argument != null:
                    box.UserTyped(argument);
                    return true;
                case ("type", Label label) when int.TryParse(argument, out int number):
                    AddNumberPicker.SetNumber(label, number);
                    return true;
                case ("pick", Picker picker) when int.TryParse(argument, out int i) && i >= 0 && i < picker.Items.Count:
                    picker.SelectedIndex = i;
                    return true;
                case ("pick", AutoSuggestBox box) when int.TryParse(argument, out int i) && i >= 0 && i < (box.ItemsSource?.Count ?? 0):
                    box.UserChoseSuggestion(box.ItemsSource[i]);
                    return true;
                case ("toggle", Switch toggle):
                    toggle.IsToggled = !toggle.IsToggled;
                    return true;
                case ("date", DatePicker datePicker) when DateTime.TryParse(argument, out DateTime date):
                    datePicker.Date = date;
                    return true;
                default:
                    return false;
            }
        }

        private static void PrintScreen(Page page)
        {
            elements.Clear();
            spanLabels.Clear();
            output.WriteLine($"=== {page.GetType().Name} ===");
            Walk(page);
            output.WriteLine();
        }

        private static void Walk(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible) return;
            switch (element)
            {
                case Label label when AddNumberPicker.GetOn(label):
                    Add(label, $"Numero: {AddNumberPicker.GetNumber(label)}");
                    return;
                case Label label:
                    var spans = label.FormattedText?.Spans ?? new List<Span>();
                    var text = label.FormattedText != null ? string.Concat(spans.Select(s => s.Text)) : label.Text;
                    if (!string.IsNullOrEmpty(text)) output.WriteLine(text);
                    foreach (var span in spans.Where(s => s.GestureRecognizers.OfType<TapGestureRecognizer>().Any()))
                    {
                        spanLabels[span] = label;
                        Add(span, $"Link: {span.Text}");
                    }
                    return;
                case Button button:
                    Add(button, $"Pulsante: {button.Text}");
                    return;
                case InputView inputView:
                    Add(inputView, $"{inputView.GetType().Name}: {inputView.Text}");
                    return;
                case Picker picker:
                    Add(picker, $"Picker: {picker.SelectedItem?.ToString() ?? picker.Title}");
                    PrintChoices(picker.Items);
                    return;
                case Switch toggle:
                    Add(toggle, $"Switch: {(toggle.IsToggled ? "sì" : "no")}");
                    return;
                case DatePicker datePicker:
                    Add(datePicker, $"Data: {datePicker.Date:yyyy-MM-dd}");
                    return;
                case AutoSuggestBox box:
                    Add(box, $"AutoSuggestBox: {box.Text ?? box.PlaceholderText}");
                    PrintChoices(box.ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>());
                    return;
                case ListView listView:
                    if (listView.Header is Element header) Walk(header);
                    for (int i = 0; i < listView.TemplatedItems.Count; i++)
                    {
                        Walk(((ViewCell)listView.TemplatedItems[i]).View);
                    }
                    if (listView.Footer is Element footer) Walk(footer);
                    return;
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
            {
                Walk(child);
            }
        }

        private static void Add(Element element, string description)
        {
            elements.Add(element);
            output.WriteLine($"[{elements.Count}] {description}");
        }

        private static void PrintChoices(IEnumerable<object> choices)
        {
            int i = 0;
            foreach (var choice in choices)
            {
                output.WriteLine($"      {i++}: {choice}");
            }
        }

        /// <summary>
        /// The UI thread: posted work runs in order, and the async void handlers it starts are
        /// counted so that RunUntilIdle returns only when they have all finished.
        /// </summary>
        private class Loop : SynchronizationContext
        {
            private readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
            private int operations;

            public override void Post(SendOrPostCallback callback, object state) => queue.Add((callback, state));

            public override void Send(SendOrPostCallback callback, object state) => callback(state);

            public override SynchronizationContext CreateCopy() => this;

            public override void OperationStarted() => Interlocked.Increment(ref operations);

            public override void OperationCompleted()
            {
                Interlocked.Decrement(ref operations);
                Post(_ => { }, null);
            }

            public void RunUntilIdle()
            {
                while (queue.TryTake(out var work) || (Volatile.Read(ref operations) > 0 && queue.TryTake(out work, TimeSpan.FromSeconds(30))))
                {
                    work.Item1(work.Item2);
                }
            }
        }

        private class SystemResources : ISystemResourcesProvider
        {
            /// <summary>
            /// An empty dictionary, where the platform fills it with the system styles that
            /// Device.Styles refers to.
            /// </summary>
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        private class PlatformServices : IPlatformServices
        {
            /// <summary>
            /// Always false, so nothing is marshalled to another thread, where the platform returns
            /// true when called off the main thread.
            /// </summary>
            public bool IsInvokeRequired => false;

            /// <summary>
            /// Always Android, so any Device.RuntimePlatform check in the app takes its Android
            /// branch.
            /// </summary>
            public string RuntimePlatform => Device.Android;

            public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

            public void BeginInvokeOnMainThread(Action action) => loop.Post(_ => action(), null);

            /// <summary>
            /// Prints the address instead of opening it in a browser as the platform does.
            /// </summary>
            public void OpenUriAction(Uri uri) => output.WriteLine($"OPEN {uri}");

            public Assembly[] GetAssemblies() => new[] { typeof(App).Assembly, typeof(Application).Assembly, typeof(Xamarin.Forms.Xaml.Extensions).Assembly };

            /// <summary>
            /// Every named size gives 14, where the platform returns a size for each NamedSize.
            /// </summary>
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;

            public Color GetNamedColor(string name) => Color.Default;

            /// <summary>
            /// An empty SizeRequest for every view, where the renderers measure the native control.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();

            /// <summary>
            /// Tickers and timers throw here, so animations and Device.StartTimer fail, where the
            /// platform runs them.
            /// </summary>
            public Ticker CreateTicker() => throw new NotSupportedException();

            public string GetHash(string input) => throw new NotSupportedException();

            public string GetMD5Hash(string input) => throw new NotSupportedException();

            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

            public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();

            public void QuitApplication() => throw new NotSupportedException();
        }
    }
}
