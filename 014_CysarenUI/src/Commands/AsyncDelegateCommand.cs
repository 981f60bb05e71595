using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Cysaren.UI.Commands
{
	/// <summary>
	/// An asynchronous command: it cannot be executed again while its last execution runs.
	/// </summary>
	public class AsyncDelegateCommand<T> : IAsyncCommand
	{
		private readonly Func<T, bool> m_CanExecuteDel;
		private readonly Func<T, Task> m_ExecuteDel;
		private bool m_IsExecuting;

		/// <summary>
		/// Bound controls requery CanExecute whenever CommandManager raises RequerySuggested,
		/// including after the two invalidations in ExecuteAsync.
		/// </summary>
		public event EventHandler CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

		public AsyncDelegateCommand(Func<T, Task> pExecute, Func<T, bool> pCanExecute = null)
		{
			if ( pExecute == null )
				throw new ArgumentNullException(nameof(pExecute));
			m_ExecuteDel = pExecute;
			m_CanExecuteDel = pCanExecute;
		}

		public bool CanExecute(object pParameter)
		{
			// The cast throws InvalidCastException for a parameter that is not T, and for a null
			// parameter when T is a value type.
			return !m_IsExecuting && (m_CanExecuteDel == null || m_CanExecuteDel((T)pParameter));
		}

		/// <summary>
		/// async void: the caller cannot observe exceptions from the delegate; they are rethrown on
		/// the synchronization context.
		/// </summary>
		public async void Execute(object pParameter)
		{
			await ExecuteAsync(pParameter);
		}

		public async Task ExecuteAsync(object pParameter)
		{
			// The flag is set before the first await, so CanExecute is false for the whole run;
			// the finally clears it even when the delegate throws.
			m_IsExecuting = true;
			CommandManager.InvalidateRequerySuggested();
			try
			{
				await m_ExecuteDel((T)pParameter);
			}
			finally
			{
				m_IsExecuting = false;
				CommandManager.InvalidateRequerySuggested();
			}
		}
	}

	/// <summary>
	/// Untyped form; the parameterless constructor ignores the command parameter.
	/// </summary>
	public class AsyncDelegateCommand : AsyncDelegateCommand<object>
	{
		public AsyncDelegateCommand(Func<object, Task> pExecute, Func<object, bool> pCanExecute = null) : base(pExecute, pCanExecute)
		{
		}

		public AsyncDelegateCommand(Func<Task> pExecute, Func<bool> pCanExecute = null)
			: base(o => pExecute(), pCanExecute == null ? (Func<object, bool>) null : o => pCanExecute())
		{
		}
	}
}
