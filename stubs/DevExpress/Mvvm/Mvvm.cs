// Plain stand-in for the DevExpress MVVM framework (DevExpress.Mvvm and its .DataAnnotations, .UI and
// .UI.Interactivity namespaces; not served): the commands and names the product's WPF files use, enough
// to compile them.
using System;
using System.Windows.Input;

namespace DevExpress.Mvvm
{
	/// <summary>
	/// A command that calls delegates.
	/// </summary>
	public class DelegateCommand : ICommand
	{
		private readonly Action executeMethod;
		private readonly Func<bool> canExecuteMethod;

		public DelegateCommand(Action executeMethod)
			: this(executeMethod, null)
		{
		}

		public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
		{
			this.executeMethod = executeMethod;
			this.canExecuteMethod = canExecuteMethod;
		}

		public event EventHandler CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

		public virtual bool CanExecute(object parameter)
		{
			return this.canExecuteMethod == null || this.canExecuteMethod();
		}

		public virtual void Execute(object parameter)
		{
			this.executeMethod?.Invoke();
		}

		public void RaiseCanExecuteChanged()
		{
			CommandManager.InvalidateRequerySuggested();
		}
	}
}

namespace DevExpress.Mvvm.DataAnnotations
{
	/// <summary>
	/// Placeholder of the data annotations namespace the product imports.
	/// </summary>
	public static class DataAnnotationsNamespace
	{
	}
}

namespace DevExpress.Mvvm.UI
{
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Media;

	/// <summary>
	/// Walks the visual tree.
	/// </summary>
	public static class LayoutTreeHelper
	{
		public static IEnumerable<DependencyObject> GetVisualChildren(DependencyObject parent)
		{
			var count = VisualTreeHelper.GetChildrenCount(parent);
			for (var i = 0; i < count; i++)
			{
				var child = VisualTreeHelper.GetChild(parent, i);
				yield return child;
				foreach (var descendant in GetVisualChildren(child))
				{
					yield return descendant;
				}
			}
		}
	}
}

namespace DevExpress.Mvvm.UI.Interactivity
{
	/// <summary>
	/// Placeholder of the MVVM interactivity namespace the product imports.
	/// </summary>
	public static class MvvmInteractivityNamespace
	{
	}
}
