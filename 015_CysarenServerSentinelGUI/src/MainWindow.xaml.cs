/*
 * Builds the window from its XAML; the activation handler creates a MainWindowModel as DataContext
 * whenever it runs and finds none set, so the bindings have a source.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;


namespace Cysaren.ServerSentinel.GUI
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : System.Windows.Window
	{
		#region Private Methods

		#region Event Handlers

		private void MainWindow_Activated(
			object sender,
			EventArgs e)
		{
			// Later activations keep the existing model and its state instead of replacing it.
			if (DataContext == null)
			{
				DataContext = new MainWindowModel();
			} // if

			return;
		} // MainWindow_Activated()

		#endregion // Event Handlers
		#endregion // Private Methods



		//####################################################################
		#region Public Methods

		public MainWindow()
        {
            InitializeComponent();
		} // MainWindow()

		#endregion // Public Methods
	} // MainWindow
} // Cysaren.ServerSentinel.GUI
