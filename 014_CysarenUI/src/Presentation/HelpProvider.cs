namespace Cysaren.UI.Presentation
{
    using System.Diagnostics;
    using System.IO;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// The help of the WPF windows: F1 (the Help command) in any window opens the help file; without
    /// it, the PDF manual.
    /// </summary>
    public static class HelpProvider
    {
        /// <summary>
        /// Gets or sets the path of the help file (compiled HTML help).
        /// </summary>
        public static string HelpFilePath { get; set; }

        /// <summary>
        /// Gets or sets the path of the manual as PDF, opened when there is no help file.
        /// </summary>
        public static string PdfHelpFilePath { get; set; }

        /// <summary>
        /// Binds the Help command of every window to <see cref="ShowHelp"/>.
        /// </summary>
        public static void Initialize()
        {
            CommandManager.RegisterClassCommandBinding(typeof(Window),
                new CommandBinding(ApplicationCommands.Help, (pSender, pArgs) => ShowHelp(), (pSender, pArgs) => pArgs.CanExecute = true));
        }

        /// <summary>
        /// Opens the help file, or the PDF manual when the help file is missing, with the program the
        /// system has for it; does nothing when neither exists.
        /// </summary>
        public static void ShowHelp()
        {
            string lPath = File.Exists(HelpFilePath) ? HelpFilePath : PdfHelpFilePath;
            if (File.Exists(lPath))
            {
                Process.Start(lPath);
            }
        }
    }
}
