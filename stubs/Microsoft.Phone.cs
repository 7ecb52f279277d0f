// Stand-in for the Windows Phone host: the members of Microsoft.Phone that the app calls.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationFrame : FrameworkElement
    {
        public PhoneApplicationPage Content { get; private set; }
        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public bool Navigate(Uri source) => Navigate(source, new Dictionary<string, object>());

        // Creates the page that the XAML's x:Class names, with the State the phone kept for it.
        internal bool Navigate(Uri source, IDictionary<string, object> state)
        {
            // Unlike the phone's frame, which navigates asynchronously, this one builds the page,
            // calls OnNavigatedTo and raises Navigated before it returns, and a failure raises
            // NavigationFailed inside the call.
            try
            {
                var xaml = Application.ReadXaml(GetType().Assembly, source);
                Content = (PhoneApplicationPage)Activator.CreateInstance(GetType().Assembly.GetType(Application.ClassName(xaml)));
            }
            catch (Exception)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
                return false;
            }
            Content.State = state;
            var e = new NavigationEventArgs();
            Content.NavigatedTo(e);
            Navigated?.Invoke(this, e);
            return true;
        }
    }

    public class PhoneApplicationPage : UserControl
    {
        public IDictionary<string, object> State { get; internal set; }
        protected virtual void OnNavigatedTo(NavigationEventArgs e) { }
        protected virtual void OnNavigatedFrom(NavigationEventArgs e) { }
        internal void NavigatedTo(NavigationEventArgs e) => OnNavigatedTo(e);
        internal void NavigatedFrom(NavigationEventArgs e) => OnNavigatedFrom(e);
    }
}

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode { Enabled, Disabled }
    public class LaunchingEventArgs : EventArgs { }
    public class ClosingEventArgs : EventArgs { }
    public class ActivatedEventArgs : EventArgs { }
    public class DeactivatedEventArgs : EventArgs { }

    public class PhoneApplicationService
    {
        public PhoneApplicationService() { Current = this; }

        public static PhoneApplicationService Current { get; private set; }
        public IDictionary<string, object> State { get; internal set; } = new Dictionary<string, object>();
        public IdleDetectionMode UserIdleDetectionMode { get; set; }
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ClosingEventArgs> Closing;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;

        internal void Launch() => Launching?.Invoke(this, new LaunchingEventArgs());
        internal void Close() => Closing?.Invoke(this, new ClosingEventArgs());
        internal void Activate() => Activated?.Invoke(this, new ActivatedEventArgs());
        internal void Deactivate() => Deactivated?.Invoke(this, new DeactivatedEventArgs());
    }
}
