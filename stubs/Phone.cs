// Stand-in for the Windows Phone host: the phone that launches the app and passes it the user's keys.
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using renrovex;

public class Phone
{
    App app;
    // What the phone keeps of a tombstoned app.
    IDictionary<string, object> pageState, serviceState;

    public Phone() { Start(); }

    public static void Main()
    {
        var phone = new Phone();
        Console.Write(phone.Screen());
        string line;
        while ((phone.app != null || phone.pageState != null) && (line = Console.ReadLine()) != null)
            Console.Write(phone.Press(line));
    }

    void Start()
    {
        IsolatedStorageSettings.Unload();
        app = new App();
        var service = PhoneApplicationService.Current;
        if (serviceState == null)
            service.Launch();
        else
        {
            service.State = serviceState;
            service.Activate();
        }
        app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative), pageState ?? new Dictionary<string, object>());
        pageState = serviceState = null;
    }

    // Keys: NAME=TEXT types into a text box, NAME taps a button, start and back press the phone's keys.
    // Returns the screen after them.
    public string Press(string line)
    {
        try
        {
            if (app == null)
            {
                if (line != "back") return "";
                Start();
            }
            else if (line == "start" || line == "back")
            {
                var page = app.RootFrame.Content;
                var service = PhoneApplicationService.Current;
                page.NavigatedFrom(new NavigationEventArgs());
                // Start always tombstones here, dropping the app and keeping only the two State
                // dictionaries, whereas a phone may keep a deactivated app dormant in memory and
                // resume it unchanged.
                if (line == "start")
                {
                    service.Deactivate();
                    pageState = page.State;
                    serviceState = service.State;
                }
                else
                {
                    service.Close();
                    IsolatedStorageSettings.ApplicationSettings.Save();
                }
                app = null;
            }
            else
            {
                var name = line.Split('=')[0];
                var element = app.RootFrame.Content.FindName(name);
                if (line.Contains('=') && element is TextBox box) box.Text = line.Substring(name.Length + 1);
                else (element as Button)?.Tap();
            }
        }
        catch (Exception)
        {
            // These event args have no Handled flag, so the exception is always rethrown, unlike
            // Silverlight, where a handler can mark it handled.
            Application.Current.RaiseUnhandledException();
            throw;
        }
        return Screen();
    }

    string Screen()
    {
        if (app == null) return "";
        var page = ((PhoneApplicationFrame)Application.Current.RootVisual).Content;
        return string.Concat(page.Names.Select(n =>
            n.Value is TextBox box ? $"{n.Key}: {box.Text}\n" :
            n.Value is TextBlock block ? $"{n.Key}: {block.Text}\n" : ""));
    }
}
