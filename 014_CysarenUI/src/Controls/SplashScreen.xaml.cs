using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using Cysaren.ExtensionMethods;
using Jam;
using Jam.Win32Wrapper;
using static Jam.JamUtilsCore;

namespace Cysaren.UI.Controls
{
	/// <summary>
	/// Interaction logic for SplashScreen.xaml
	/// </summary>
	public sealed partial class SplashScreen : Window
	{
		#region Fields

		private static readonly Lazy<SplashScreen> _instance = new Lazy<SplashScreen>(() => new SplashScreen());
		private static readonly DependencyPropertyKey _imagePropertyKey = DependencyProperty.RegisterReadOnly("Image", typeof( BitmapSource ), typeof( SplashScreen ), new PropertyMetadata( null ) );
		private static readonly DependencyPropertyKey _optionalTextPropertyKey = DependencyProperty.RegisterReadOnly("OptionalText", typeof( string ), typeof( SplashScreen ), new PropertyMetadata( null ) );
		private static readonly DependencyPropertyKey _versionTextPropertyKey = DependencyProperty.RegisterReadOnly("VersionString", typeof( string ), typeof( SplashScreen ), new PropertyMetadata( null ) );
		public static readonly DependencyProperty CloseOnLoadedProperty = DependencyProperty.RegisterAttached("CloseOnLoaded", typeof(bool), typeof(SplashScreen), new PropertyMetadata(OnCloseOnLoadedChanged));
		public static readonly DependencyProperty StatusMessageProperty = DependencyProperty.Register("StatusMessage", typeof( string ), typeof( SplashScreen ));

		private int _minimumMillisecondsToShow;
		private DateTime _shownUtcTime;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the application's SplashScreen window.
		/// </summary>
		public static SplashScreen Instance
		{
			get
			{
				return _instance.Value;
			}
		}

		/// <summary>
		/// Gets the image displayed in the splash screen.
		/// </summary>
		public BitmapSource Image
		{
			get
			{
				return (BitmapSource) GetValue(_imagePropertyKey.DependencyProperty);
			}
		}

		/// <summary>
		/// Gets the optional text shown below the splash screen image.
		/// </summary>
		public string OptionalText
		{
			get
			{
				return (string) GetValue(_optionalTextPropertyKey.DependencyProperty);
			}
		}

		/// <summary>
		/// Gets or sets the current status message shown in the splash screen.
		/// </summary>
		public string StatusMessage
		{
			get
			{
				return (string) GetValue(StatusMessageProperty);
			}
			set
			{
				SetValue(StatusMessageProperty, value);
			}
		}

		/// <summary>
		/// Gets the version string shown in the splash screen.
		/// </summary>
		public string VersionString
		{
			get
			{
				return (string) GetValue(_versionTextPropertyKey.DependencyProperty);
			}
		}

		#endregion

		#region Constructors

		private SplashScreen()
		{
			InitializeComponent();

			#region Debug Diagnostics
			Stopwatch stopwatch = Stopwatch.StartNew();
			#endregion

			Icon icon = ReadIconResource();

			if (icon != null)
			{
				SetValue(_imagePropertyKey, icon.ToBitmapSource());
			}

			string optionalText = Trial.Instance != null ? "Trial Edition" : "Registered Version";
			SetValue(_optionalTextPropertyKey, optionalText);

			StatusMessage = SplashScreenResources.DefaultStatusMessage;

			Version version = CoreObject.Version;
			string versionString = version.Build > 0 ? "Version: {0}.{1}.{2}".FormatString(version.Major, version.Minor, version.Build) : "Version: {0}.{1}".FormatString(version.Major, version.Minor);
			SetValue(_versionTextPropertyKey, versionString);
		}

		#endregion

		#region Methods

		private static Icon ReadIconResource()
		{
			return NativeLibrary.LoadLibrary(Assembly.GetEntryAssembly().Location, LoadLibraryOptions.AsDataFile)
				.CreateResourceManager()
				.LoadIcon("#32512", 256, 256, LoadImageOptions.Shared);
		}

		private static bool? AreWeCurrentlyRuningDnsNode()
		{
			return null;
		}

		/// <summary>
		/// Shows the splash screen for a minimum number of milliseconds.
		/// </summary>
		/// <param name="pMinimumMillisecondsToShow">Minimum number of milliseconds to show the splash screen.</param>
		public void Show(int pMinimumMillisecondsToShow = 0)
		{
			base.Show();
			_minimumMillisecondsToShow = pMinimumMillisecondsToShow;

			_shownUtcTime = DateTime.Now;
		}

		/// <summary>
		/// Closes the splash screen, and accounts for the minimum number of milliseconds specified in Show.
		/// </summary>
		public new async void Close()
		{
			TimeSpan timeSpan = DateTime.Now - _shownUtcTime;
			int minimumTimeToShow = _minimumMillisecondsToShow - (int) timeSpan.TotalMilliseconds;

			if (minimumTimeToShow > 0)
			{
				await Task.Delay(minimumTimeToShow);
			}

			base.Close();
		}

		/// <summary>
		/// Gets whether to close the associated window when the application is initialized.
		/// </summary>
		public static bool GetCloseOnLoaded(DependencyObject pWindow)
		{
			return (bool) pWindow.GetValue( CloseOnLoadedProperty );
		}

		/// <summary>
		/// Sets whether to close the associated window when the application is initialized.
		/// </summary>
		public static void SetCloseOnLoaded(DependencyObject pWindow, bool pValue)
		{
			pWindow.SetValue( CloseOnLoadedProperty, pValue );
		}

		private static void OnCloseOnLoadedChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
		{
			if (d.IsInDesignMode())
				return;

			var window = d as Window;
			if (window == null)
				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Property {0} can be only attached to Window type.", CloseOnLoadedProperty.Name));

			Application.Current.MainWindow = window;

			window.Loaded += (pSender, pArgs) => Instance.Close();
		}

		#endregion
	}
}
