// Stand-in for the Windows Phone host: the members of Silverlight's System.Windows that the app calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Windows.Controls;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        public Application() { Current = this; }

        public static Application Current { get; private set; }
        public FrameworkElement RootVisual { get; set; }
        public SilverlightHost Host { get; } = new SilverlightHost();
        public IList ApplicationLifetimeObjects { get; } = new List<object>();
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        internal void RaiseUnhandledException() =>
            UnhandledException?.Invoke(this, new ApplicationUnhandledExceptionEventArgs());

        // Reads the XAML embedded under the uri's file name and builds it onto the component.
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            Build(component, component, ReadXaml(component.GetType().Assembly, resourceLocator));
        }

        internal static XElement ReadXaml(Reflection.Assembly assembly, Uri uri)
        {
            using (var stream = assembly.GetManifestResourceStream(Path.GetFileName(uri.OriginalString)))
                return XDocument.Load(stream).Root;
        }

        internal static string ClassName(XElement xaml) => (string)xaml.Attribute(X + "Class");

        static void Build(object component, object element, XElement xaml)
        {
            // Only x:Name and event attributes are used here; others, such as Text, are ignored,
            // unlike the real XAML loader, which sets them as properties.
            foreach (var attribute in xaml.Attributes())
            {
                var handler = element.GetType().GetEvent(attribute.Name.LocalName);
                if (attribute.Name == X + "Name")
                    ((FrameworkElement)component).Names[attribute.Value] = element;
                else if (handler != null)
                    handler.AddEventHandler(element,
                        Delegate.CreateDelegate(handler.EventHandlerType, component, attribute.Value));
            }
            foreach (var child in xaml.Elements())
            {
                var property = child.Name.LocalName.Split('.');
                if (property.Length == 2)
                {
                    if (element.GetType().GetProperty(property[1])?.GetValue(element) is IList list)
                        foreach (var item in child.Elements())
                            list.Add(Create(component, item));
                }
                else if (element is Panel panel)
                    panel.Children.Add((FrameworkElement)Create(component, child));
                else
                    ((UserControl)element).Content = (FrameworkElement)Create(component, child);
            }
        }

        static object Create(object component, XElement xaml)
        {
            var ns = xaml.Name.NamespaceName;
            var space = ns.StartsWith("clr-namespace:") ? ns.Substring(14).Split(';')[0] : "System.Windows.Controls";
            var element = Activator.CreateInstance(typeof(Application).Assembly.GetType(space + "." + xaml.Name.LocalName));
            Build(component, element, xaml);
            return element;
        }
    }

    public class SilverlightHost { public Settings Settings { get; } = new Settings(); }
    /// <summary>
    /// EnableFrameRateCounter is only stored here, and nothing draws a counter as the phone does.
    /// </summary>
    public class Settings { public bool EnableFrameRateCounter { get; set; } }
    public class ApplicationUnhandledExceptionEventArgs : EventArgs { }
    public class RoutedEventArgs : EventArgs { }

    public class FrameworkElement
    {
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();
        public object FindName(string name) => Names.TryGetValue(name, out var element) ? element : null;
    }
}

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement { public FrameworkElement Content { get; set; } }
    public class Panel : FrameworkElement { public List<FrameworkElement> Children { get; } = new List<FrameworkElement>(); }
    public class Grid : Panel { }
    public class StackPanel : Panel { }
    public class TextBlock : FrameworkElement { public string Text { get; set; } = ""; }
    public class TextChangedEventArgs : RoutedEventArgs { }

    public class TextBox : FrameworkElement
    {
        string text = "";
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public string Text
        {
            get => text;
            set
            {
                if (text == value) return;
                text = value;
                TextChanged?.Invoke(this, new TextChangedEventArgs());
            }
        }
    }

    public class Button : FrameworkElement
    {
        public event EventHandler<RoutedEventArgs> Click;
        internal void Tap() => Click?.Invoke(this, new RoutedEventArgs());
    }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs { }
    public class NavigationFailedEventArgs : EventArgs { }
}

namespace System.IO.IsolatedStorage
{
    // String values, kept as JSON in a file of the app's isolated store.
    public class IsolatedStorageSettings
    {
        const string FileName = "__ApplicationSettings";
        static IsolatedStorageSettings settings;
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        IsolatedStorageSettings()
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
                if (store.FileExists(FileName))
                    using (var stream = store.OpenFile(FileName, FileMode.Open))
                        values = JsonSerializer.Deserialize<Dictionary<string, string>>(stream);
        }

        public static IsolatedStorageSettings ApplicationSettings => settings ?? (settings = new IsolatedStorageSettings());

        // A new process reads the saved file again.
        internal static void Unload() => settings = null;

        public bool Contains(string key) => values.ContainsKey(key);

        public object this[string key]
        {
            get => values[key];
            // Only strings can be stored here: any other value fails the cast, whereas the phone's
            // settings keep any serializable value.
            set => values[key] = (string)value;
        }

        public void Save()
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            using (var stream = store.OpenFile(FileName, FileMode.Create))
                JsonSerializer.Serialize(stream, values);
        }
    }
}
