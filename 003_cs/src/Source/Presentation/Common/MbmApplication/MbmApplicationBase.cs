using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Calvalin.Mbm.Debug;
using Calvalin.Mbm.Model;

namespace Calvalin.Mbm.MbmApplication
{
    /// <summary>
    /// Base of the WPF applications. The application creates its model and windows, shows them
    /// and calls Run(model), which initializes the model in the background of the running
    /// application and cleans up when the application has run.
    /// </summary>
    public class MbmApplicationBase : Application
    {
        /// <summary>
        /// Runs the application for the model: the model is initialized once the application
        /// is running (InitializeBackground), and when the application has shut down the model
        /// gets PostRun, is disposed, and the framework is disposed.
        /// </summary>
        /// <param name="model">The model of the application.</param>
        /// <returns>The exit code of the application.</returns>
        protected int Run(IModel model)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(delegate
            {
                model.InitializeBackground();
                return null;
            }), null);

            int result = base.Run();

            model.PostRun();
            model.Dispose();
            MbmFramework.Dispose();

            return result;
        }

        /// <summary>
        /// Handler for the Loaded event of the windows: renders the window in software.
        /// </summary>
        protected void OnWindowLoadedSetRenderMode(object sender, RoutedEventArgs e)
        {
            HwndSource hwndSource = PresentationSource.FromVisual((Visual)sender) as HwndSource;
            if (hwndSource != null)
            {
                hwndSource.CompositionTarget.RenderMode = RenderMode.SoftwareOnly;
            }
        }

        /// <summary>
        /// Logs that the application did not start (e.g. another instance of it runs).
        /// </summary>
        protected void PrintStartupInfoNotStarted()
        {
            MbmFramework.Debug.Log(Severity.Info, "{0} not started: the model says the application shall not start", GetType().Name);
        }
    }
}
