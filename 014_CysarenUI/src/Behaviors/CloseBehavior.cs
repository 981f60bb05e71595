using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Interactivity;
using Cysaren.UI.Commands;

namespace Cysaren.UI.Behaviors
{
	/// <summary>
	/// Swaps the element's Command for a wrapper that runs the original command, then closes the
	/// hosting window or sets its dialog result.
	/// </summary>
	public class CloseBehavior : Behavior<FrameworkElement>
	{
		/// <summary>
		/// Tjos dependency property indicates whether the attached view
		///  can be closed or not. 
		/// </summary>
		public static readonly DependencyProperty CanCloseProperty
			= DependencyProperty.Register("CanClose",
				typeof(bool), typeof(CloseBehavior), new PropertyMetadata(true));

		/// <summary>
		/// This dependency property controls the window's dialog result value.
		/// </summary>
		public static readonly DependencyProperty DialogResultProperty
			= DependencyProperty.Register("DialogResult",
				typeof(bool?), typeof(CloseBehavior), new PropertyMetadata(null));

		/// <summary>
		/// This is a reference to the window the view is embedded in. 
		/// We need it to close the window when the CloseCommand is executed.
		/// </summary>
		public static readonly DependencyProperty WindowProperty
			= DependencyProperty.Register("Window",
				typeof(Window), typeof(CloseBehavior), new PropertyMetadata(null));

		private ICommand m_Command;
		private ICommand m_ExecuteCommand;
		private bool m_IsAttached;

		private DependencyPropertyDescriptor m_CommandProperty;

		#region public properties
		/// <summary>
		/// Gets and sets whether the dialog can be closed. 
		/// </summary>
		public bool CanClose
		{
			get { return (bool)GetValue(CanCloseProperty); }
			set { SetValue(CanCloseProperty, value); }
		}

		/// <summary>
		/// Gets and sets the dialog result applied to the parent window. 
		/// </summary>
		public bool? DialogResult
		{
			get { return (bool?)GetValue(DialogResultProperty); }
			set { SetValue(DialogResultProperty, value); }
		}

		/// <summary>
		/// Gets and sets the parent window of the attached view. 
		/// </summary>
		public Window Window
		{
			get { return (Window)GetValue(WindowProperty); }
			set { SetValue(WindowProperty, value); }
		}
		#endregion
		/// <summary>
		/// Attaches the behavior to the element provided and subscribes to events on that element.
		/// </summary>
		protected override void OnAttached()
		{
			// The element must expose a dependency property named "Command", or attaching fails
			// here.
			m_CommandProperty = DependencyPropertyDescriptor.FromName("Command", AssociatedObject.GetType(), AssociatedObject.GetType());

			m_CommandProperty.AddValueChanged(AssociatedObject, OnCommandChanged);
			m_IsAttached = true;

			m_ExecuteCommand = new DelegateCommand<Object>( o => ExecuteCommand(o), o => CanExecuteCommand(o) );
			ReplaceCommand();
			AssociatedObject.Loaded += AssociatedObjectLoaded;
			AssociatedObject.Unloaded += AssociatedObjectUnloaded;

			base.OnAttached();
		}
		
		protected override void OnDetaching()
		{
			m_CommandProperty.RemoveValueChanged(AssociatedObject, OnCommandChanged);

			AssociatedObject.Loaded -= AssociatedObjectLoaded;
			AssociatedObject.Unloaded -= AssociatedObjectUnloaded;
			base.OnDetaching();
		}

		private void OnCommandChanged(object sender, EventArgs e)
		{
			ReplaceCommand();
		}

		private bool CanExecuteCommand(object pState)
		{
			return m_Command == null || m_Command.CanExecute(pState);
		}

		/// <summary>
		/// async void, so exceptions from the command or from the window lookup surface on the
		/// dispatcher, not in the caller. If the command throws, the window stays open.
		/// </summary>
		private async void ExecuteCommand(object pState)
		{
			// Moving focus first lets a field with a LostFocus binding commit its value before the
			// command reads it.
			AssociatedObject.Focus();

			// Await commands whose asynchronous execution should be completed before closing. 
			var awaitableCommand = m_Command as IAsyncCommand;
			if ( awaitableCommand != null )
			{
				// Command could for example await a data transfer or export.
				await awaitableCommand.ExecuteAsync(pState);
			}
			else
			{
				// Let other commands be handled as usual. 
				m_Command?.Execute(pState);
			}

			if ( CanClose )
			{
				// Found once and then kept in the property.
				if ( Window == null )
					Window = Window.GetWindow(AssociatedObject);

				if ( Window == null )
					throw new InvalidOperationException("Could not automatically identify parent window. Please set Window property.");

				// If window is modal, use dialog result property, otherwise close.
				if ( ComponentDispatcher.IsThreadModal && DialogResult != null )
				{
					Window.DialogResult = DialogResult;
				}
				else
				{
					Window.Close();
				}
			}
		}

		private void ReplaceCommand()
		{
			// Unsubscribed during the swap so that setting the wrapper does not re-enter
			// OnCommandChanged and wrap the wrapper itself.
			m_CommandProperty.RemoveValueChanged(AssociatedObject, OnCommandChanged);

			// Remember original command but replace delegate.
			m_Command = (ICommand)AssociatedObject.GetValue(m_CommandProperty.DependencyProperty);
			// SetCurrentValue keeps an existing binding. If that binding later supplies a new
			// command, OnCommandChanged wraps it again.
			AssociatedObject.SetCurrentValue(m_CommandProperty.DependencyProperty, m_ExecuteCommand);

			m_CommandProperty.AddValueChanged(AssociatedObject, OnCommandChanged);
		}

		private void AssociatedObjectLoaded(object sender, RoutedEventArgs e)
		{
			// OnAttached already subscribed, so this only resubscribes after an Unloaded.
			if ( m_IsAttached )
				return;

			m_CommandProperty.AddValueChanged(AssociatedObject, OnCommandChanged);
			m_IsAttached = true;
		}

		private void AssociatedObjectUnloaded(object sender, RoutedEventArgs e)
		{
			if ( !m_IsAttached )
				return;

			// Drops the value-changed subscription while the element is out of the tree. Loaded
			// restores it.
			m_CommandProperty.RemoveValueChanged(AssociatedObject, OnCommandChanged);
			m_IsAttached = false;
		}
	}
}
