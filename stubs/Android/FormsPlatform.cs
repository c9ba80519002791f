// Stand-in for Xamarin.Forms' Android platform (Xamarin.Forms.Platform.Android, not served):
// Forms.Init, the Forms activity, and the renderer bases the head derives from. StandIn.Phone
// makes the renderers and hands them their elements; nothing is drawn.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using StandIn;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }

    public static class Forms
    {
        static readonly object alertAnswerer = new object();

        public static global::Android.Content.Context Context { get; private set; }

        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            Context = activity;
            // DependencyService scans the loaded assemblies once: the XAML loader's and the app's
            // must be there by then.
            Assembly.Load("Xamarin.Forms.Xaml");
            foreach (var name in activity.GetType().Assembly.GetReferencedAssemblies())
                Assembly.Load(name);
            Device.PlatformServices = new PhonePlatformServices();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, PhoneSystemResources>();
            DependencyService.Register<IDeserializer, PhoneProperties>();
            MessagingCenter.Unsubscribe<Page, AlertArguments>(alertAnswerer, Page.AlertSignalName);
            MessagingCenter.Subscribe<Page, AlertArguments>(alertAnswerer, Page.AlertSignalName, (page, alert) =>
            {
                Phone.Alerts.Add(new Alert(alert.Title, alert.Message, alert.Cancel));
                // Every alert is answered at once with false, as if its cancel button were
                // pressed, so DisplayAlert never waits for a person.
                alert.SetResult(false);
            });
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }

        class PhonePlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public string RuntimePlatform => Device.Android;
            /// <summary>
            /// Always Light, whatever the phone's dark mode is.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            /// <summary>
            /// Runs the action at once on the caller's thread, while Android queues it for the UI
            /// thread to run later.
            /// </summary>
            public void BeginInvokeOnMainThread(Action action) => action();

            public Ticker CreateTicker() => new PhoneTicker();

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 14;
                    case NamedSize.Medium: return 17;
                    case NamedSize.Large: return 22;
                    default: return 14;
                }
            }

            public Color GetNamedColor(string name) => Color.Default;

            /// <summary>
            /// Throws for every URI, while Xamarin.Forms on Android downloads the stream.
            /// </summary>
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();

            public void OpenUriAction(Uri uri) => Phone.OpenedLinks.Add(uri.OriginalString);

            /// <summary>
            /// No timer runs, so Device.StartTimer callbacks are never called.
            /// </summary>
            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
            }

            public void QuitApplication()
            {
            }

            /// <summary>
            /// Every view measures 100 by 40, whatever its content or constraints.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 40));
        }

        class PhoneTicker : Ticker
        {
            protected override void EnableTimer()
            {
            }

            protected override void DisableTimer()
            {
            }
        }

        public class PhoneSystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        /// <summary>Application.Properties, kept in a file of the personal folder.</summary>
        public class PhoneProperties : IDeserializer
        {
            static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PropertyStore.forms");

            public Task<IDictionary<string, object>> DeserializePropertiesAsync()
            {
                IDictionary<string, object> properties = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                {
                    // A number comes back as a double, and a null or false value as false; a saved
                    // int 5 reads back as 5.0 and a DateTime as its text, while Xamarin.Forms
                    // keeps each value's type.
                    foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)))
                        properties[pair.Key] = pair.Value.ValueKind == JsonValueKind.String ? pair.Value.GetString()
                            : pair.Value.ValueKind == JsonValueKind.Number ? pair.Value.GetDouble()
                            : (object)(pair.Value.ValueKind == JsonValueKind.True);
                }
                return Task.FromResult(properties);
            }

            public Task SerializePropertiesAsync(IDictionary<string, object> properties)
            {
                File.WriteAllText(FilePath, JsonSerializer.Serialize(properties));
                return Task.CompletedTask;
            }
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        Application application;
        bool started;

        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        protected void LoadApplication(Application application)
        {
            this.application = application;
            Phone.Render(application);
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (!started)
                application?.SendStart();
            started = true;
        }

        protected override void OnRestart()
        {
            base.OnRestart();
            application?.SendResume();
        }

        protected override void OnStop()
        {
            base.OnStop();
            application?.SendSleep();
        }

        public override void OnBackPressed()
        {
            if (application?.MainPage?.SendBackButtonPressed() != true)
                base.OnBackPressed();
        }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public interface IVisualElementRenderer : IRegisterable
    {
        void SetElement(VisualElement element);
    }

    public class ViewRenderer<TView, TNativeView> : global::Android.Views.View, IVisualElementRenderer
        where TView : View where TNativeView : global::Android.Views.View
    {
        public ViewRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        public TView Element { get; private set; }
        public TNativeView Control { get; private set; }

        public void SetElement(VisualElement element)
        {
            var oldElement = Element;
            Element = (TView)element;
            OnElementChanged(new ElementChangedEventArgs<TView>(oldElement, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
        }

        protected void SetNativeControl(TNativeView control) => Control = control;
    }

    public class ViewRenderer : ViewRenderer<View, global::Android.Views.View>
    {
        public ViewRenderer(global::Android.Content.Context context) : base(context)
        {
        }
    }

    public class CellRenderer : IRegisterable
    {
        Cell cell;

        public global::Android.Views.View GetCell(Cell item, global::Android.Views.View convertView, global::Android.Views.ViewGroup parent, global::Android.Content.Context context)
        {
            cell = item;
            item.PropertyChanged += OnCellPropertyChanged;
            return GetCellCore(item, convertView, parent, context);
        }

        protected virtual global::Android.Views.View GetCellCore(Cell item, global::Android.Views.View convertView, global::Android.Views.ViewGroup parent, global::Android.Content.Context context) =>
            convertView ?? new global::Android.Views.View(context);

        protected virtual void OnCellPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
        }

        internal void SendCellPropertyChanged(string propertyName) => OnCellPropertyChanged(cell, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>A row's view takes the background of the cell's Forms view.</summary>
    public class ViewCellRenderer : CellRenderer
    {
        protected override global::Android.Views.View GetCellCore(Cell item, global::Android.Views.View convertView, global::Android.Views.ViewGroup parent, global::Android.Content.Context context)
        {
            var view = base.GetCellCore(item, convertView, parent, context);
            view.SetBackgroundColor(((ViewCell)item).View?.BackgroundColor.ToAndroid() ?? default);
            return view;
        }
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color color) =>
            color.IsDefault ? default : new global::Android.Graphics.Color((int)(color.R * 255), (int)(color.G * 255), (int)(color.B * 255), (int)(color.A * 255));
    }
}
