using System;
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.IO.IsolatedStorage;

namespace renrovex
{
    public partial class App : Application
    {
        /// <summary>
        /// Key in IsolatedStorageSettings. Renaming it orphans the value saved by earlier launches.
        /// </summary>
        const string PersistedDataSetting = "PersistedDataSetting1";
        /// <summary>
        /// Key in PhoneApplicationService.State, which keeps values across suspension but starts
        /// empty on a fresh launch.
        /// </summary>
        const string TransientDataState = "TransientDataState1";
        
        // Get access to State and PersistedData via the properties.
        public PhoneApplicationFrame RootFrame { get; private set; }
        /// <summary>
        /// Loaded on launch and written back on close. It stays null until a value has been saved
        /// once.
        /// </summary>
        public static string PersistedData { get; set; }
        public static string TransientData { get; set; }

        /// <summary>
        /// Constructor for the Application object.
        /// </summary>
        public App()
        {
            // Global handler for uncaught exceptions.
            UnhandledException += Application_UnhandledException;

            InitializeComponent();
            InitializePhoneApplication();

            // Show graphics profiling information while debugging.
            if (Debugger.IsAttached)
            {
                // Hide the frame rate counters.
                Application.Current.Host.Settings.EnableFrameRateCounter = false;

                // Disable the application idle detection by setting the UserIdleDetectionMode property of the
                // application's PhoneApplicationService object to Disabled.
                // Caution:- Use this under debug mode only. Application that disables user idle detection will continue to run
                // and consume battery power when the user is not using the phone.
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
        }

        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            Debug.WriteLine("墓碑机制：在Application_Launching中运行，时间：{0}", DateTime.Now.ToLongTimeString());
            using (IsolatedStorageFile isf = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // On a first launch the key is absent, so PersistedData stays null instead of the
                // lookup throwing.
                if (IsolatedStorageSettings.ApplicationSettings.Contains(PersistedDataSetting))
                {
                    PersistedData =
                        IsolatedStorageSettings.ApplicationSettings[PersistedDataSetting] as string;
                }
            }
        }

        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            Debug.WriteLine("墓碑机制：在Application_Activated中运行，时间：{0}", DateTime.Now.ToLongTimeString());
            // If the key is absent, TransientData keeps whatever value it already holds.
            if (PhoneApplicationService.Current.State.ContainsKey(TransientDataState))
            {
                TransientData = 
                    PhoneApplicationService.Current.State[TransientDataState] as string;
            }
        }

        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
            Debug.WriteLine("墓碑机制：在Application_Deactivated中运行，时间：{0}", DateTime.Now.ToLongTimeString());
            // State is only kept for a deactivated app, so the text is stored here. A null
            // TransientData is stored as null.
            PhoneApplicationService.Current.State[TransientDataState] = TransientData;
        }

        private void Application_Closing(object sender, ClosingEventArgs e)
        {
            Debug.WriteLine("墓碑机制：在Application_Closing中运行，时间：{0}", DateTime.Now.ToLongTimeString());
            using (IsolatedStorageFile isf = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // This only updates the settings dictionary, which the platform saves when the app
                // closes normally.
                IsolatedStorageSettings.ApplicationSettings[PersistedDataSetting] = PersistedData;
            }
        }

        void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }


        void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }


        /// <summary>
        /// Lets InitializePhoneApplication run only once per App instance.
        /// </summary>
        private bool phoneApplicationInitialized = false;

        /// <summary>
        /// Initializes the Windows Phone-specific portions of the application.
        /// </summary>
        private void InitializePhoneApplication()
        {
            // Repeated calls return here, so only one frame and one set of handlers are ever
            // created.
            if (phoneApplicationInitialized)
                return;

            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;
            
            phoneApplicationInitialized = true;
        }

        
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // RootVisual is assigned only after the first navigation completes, so nothing blank
            // is shown before the first page is ready.
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;
            // Unhooked so that later navigations do not run this again.
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }
    }
}
