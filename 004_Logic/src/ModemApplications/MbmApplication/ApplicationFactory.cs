using System.Windows;

namespace Calvalin.Mbm.MbmApplication
{
    /// <summary>
    /// The application factory has responsibillity to create the applications according
    /// to the command line arguments.
    /// </summary>
    public static class ApplicationFactory
    {
        /// <summary>
        /// Displays an error message with reccomendation of system reset.
        /// </summary>
        public static void ShowErrorWithSystem()
        {
            // Only forwards to the presentation layer, so callers need no reference to it.
            MbmPresentation.UserMessage.ShowErrorWithSystem();
        }

        /// <summary>
        /// Create the modem application with input arguments.
        /// </summary>
        /// <param name="args">Input command line arguments.</param>
        /// <returns>A reference interface to application object.</returns>
        public static IMbmApplication CreateModemApplication(string[] args)
        {
            // Each factory method builds its application at once and passes args through
            // unchanged. Choosing which method to call is left to the caller. Constructors that
            // read args.Length throw on a null array.
            return new WirelessManagerApplication(args);
        }

        /// <summary>
        /// Creates the customization application.
        /// </summary>
        /// <param name="args">Input command line arguments.</param>
        /// <returns>A reference interface to the application object.</returns>
        public static IMbmApplication CreateCustomizationApplication(string[] args)
        {
            return new CustomizationApplication(args);
        }

        /// <summary>
        /// Creates the Messaging application
        /// </summary>
        /// <param name="args">Input command line arguments</param>
        /// <returns>A reference interface to the Messaging application object</returns>
        public static IMbmApplication CreateMessagingApplication(string[] args)
        {
            return new MessagingApplication(args);
        }

        /// <summary>
        /// Creates the Positioning application
        /// </summary>
        /// <param name="args">Input command line arguments</param>
        /// <returns>A reference interface to the Positioning application object</returns>
        public static IMbmApplication CreatePositioningApplication(string[] args)
        {
            return new PositioningApplication(args);
        }

        /// <summary>
        /// Creates the MbmDbgView application
        /// </summary>
        /// <param name="args">Input command line arguments</param>
        /// <returns>A reference interface to the MbmDbgView application object</returns>
        public static IMbmApplication CreateDbgViewApplication(string[] args)
        {
            return new MbmDbgViewApplication(args);
        }

        /// <summary>
        /// Creates the MbmUpgrade application
        /// </summary>
        /// <param name="args">Input command line arguments</param>
        /// <returns>A reference interface to the MbmUpgrade application object</returns>
        public static IMbmApplication CreateMupdaterApplication(string[] args)
        {
            return new MUpgradeApplication(args);
        }
    }
}
