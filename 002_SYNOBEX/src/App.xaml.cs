using System;
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using DAO;
using System.IO.IsolatedStorage;

namespace SYNOBEX
{
    public partial class App : Application
    {

        /// <summary>
        /// Shared holder for the latest fix; the map page and the email text both read from it.
        /// </summary>
        public static GPS gps = new GPS();
        public static IsolatedStorageSettings Settings = IsolatedStorageSettings.ApplicationSettings;

        /// <summary>
        /// Provides easy access to the root frame of the Phone Application.
        /// </summary>
        /// <returns>The root frame of the Phone Application.</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// Constructor for the Application object.
        /// </summary>
        public App()
        {
            // Global handler for uncaught exceptions.
            UnhandledException += Application_UnhandledException;

            // Show graphics profiling information while debugging.
            if (Debugger.IsAttached)
            {
                // Display the current frame rate counters.
                Application.Current.Host.Settings.EnableFrameRateCounter = true;
            }

            // Standard Silverlight initialization
            InitializeComponent();

            // Phone-specific initialization
            InitializePhoneApplication();

        }

        // Code to execute when the application is launching (eg, from Start)
        // This code will not execute when the application is reactivated
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {

            // Pages read these keys through the indexer and cast the results, so the keys must
            // exist before the first page is built.
            try
            {
                // Defaults are written only when the store holds no keys at all. A store that
                // already has some keys is left as it is.
                if (Settings.Count == 0)
                {
                    Settings.Add("KMH_MPH", "KMH");
                    Settings.Add("VEL_MAX", "0");
                    Settings.Add("EMAIL", "");
                    Settings.Add("BACKGROUND", true);
                    Settings.Add("LOCATION", false);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("ERRO: 01");
            }
        }

        // Code to execute when the application is activated (brought to foreground)
        // This code will not execute when the application is first launched
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {

        }

        // Code to execute when the application is deactivated (sent to background)
        // This code will not execute when the application is closing
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {


        }

        // Code to execute when the application is closing (eg, user hit Back)
        // This code will not execute when the application is deactivated
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
            try
            {
                // Writes go to App.Settings in memory. They reach isolated storage only on a Save
                // call, here or when a new top speed is recorded.
                Settings.Save();
            }
            catch (Exception)
            {
                MessageBox.Show("ERRO: 01");
            }

        }

        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, System.Windows.Navigation.NavigationFailedEventArgs e)
        {

        }

        // Code to execute on Unhandled Exceptions
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {

            // Handled is not set, so after this message the runtime still treats the exception as
            // unhandled.
            MessageBox.Show("ERRO: 06 " + e.ExceptionObject.Message + Environment.NewLine + e.ExceptionObject.InnerException + Environment.NewLine + e.ExceptionObject.StackTrace);
        }

        #region Phone application initialization

        // Avoid double-initialization
        private bool phoneApplicationInitialized = false;

        // Do not add any additional code to this method
        private void InitializePhoneApplication()
        {
            // The constructor is the only caller, but the flag keeps a second call from creating
            // another frame.
            if (phoneApplicationInitialized)
                return;

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            RootFrame = new PhoneApplicationFrame();
            // RootVisual is set only after the first navigation, so the splash screen stays up
            // until the first page can render.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Handle navigation failures
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // Ensure we don't initialize again
            phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            // Set the root visual to allow the application to render
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
