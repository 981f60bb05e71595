/*
 * Defines a WPF user control with three dependency properties (an accent brush, a display mode and
 * a status message) so that XAML bindings and styles can set them, while the constructor just
 * loads the control's markup.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cysaren.UI.Controls.AboutControl {
	public partial class AboutControl : UserControl {

		/// <summary>
		/// Defaults to null, so there is no accent brush until a binding, style or caller sets one.
		/// </summary>
		public static readonly DependencyProperty AccentProperty = DependencyProperty.Register(nameof(Accent), typeof(Brush), typeof(AboutControl), new PropertyMetadata(null));

		[Bindable(true)]
		[Category("Appearance")]
		public Brush Accent {
			// Reads through the dependency property system, so the value may come from a binding,
			// style or local set.
			get => (Brush) GetValue(AccentProperty);
			set => SetValue(AccentProperty, value);
		}

		/// <summary>
		/// Defaults to Mode.About when nothing else sets it.
		/// </summary>
		public static readonly DependencyProperty ModeProperty = DependencyProperty.Register(nameof(Mode), typeof(Mode), typeof(AboutControl), new PropertyMetadata(Mode.About));

		[Bindable(true)]
		[Category("Appearance")]
		public Mode Mode {
			get => (Mode) GetValue(ModeProperty);
			set => SetValue(ModeProperty, value);
		}

		/// <summary>
		/// Not marked Bindable, unlike the other two, and defaults to null.
		/// </summary>
		public static readonly DependencyProperty StatusMessageProperty = DependencyProperty.Register(nameof(StatusMessage), typeof(string), typeof(AboutControl), new PropertyMetadata(null));

		public string StatusMessage {
			get => (string) GetValue(StatusMessageProperty);
			set => SetValue(StatusMessageProperty, value);
		}

		public AboutControl() {
			// Loads the XAML markup; without it the control would show nothing.
			InitializeComponent();
		}
	}
}
