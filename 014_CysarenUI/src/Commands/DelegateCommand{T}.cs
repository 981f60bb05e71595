/*
 * Implements ICommand through two delegates: Execute and CanExecute cast the parameter to T and
 * call them, and a missing predicate makes the command always executable.
 */
using System;
using System.Windows.Input;

namespace Cysaren.UI.Commands
{
	public class DelegateCommand<T> : ICommand
	{
		private readonly Predicate<T> m_CanExecuteDel;
		private readonly Action<T> m_ExecuteDel;

		private event EventHandler m_CanExecuteChangedHandlers;

		/// <summary>
		/// Each handler goes both to WPF's RequerySuggested, so framework requeries reach it, and
		/// to a private list that only RaiseCanExecuteChanged invokes.
		/// </summary>
		public event EventHandler CanExecuteChanged
		{
			add
			{
				CommandManager.RequerySuggested += value;
				m_CanExecuteChangedHandlers += value;
			}

			remove
			{
				CommandManager.RequerySuggested -= value;
				m_CanExecuteChangedHandlers -= value;
			}
		}

		public DelegateCommand(Action<T> pExecute, Predicate<T> pCanExecute = null)
		{
			if ( pExecute == null )
				throw new ArgumentNullException(nameof(pExecute));
			m_ExecuteDel = pExecute;
			m_CanExecuteDel = pCanExecute;
		}

		public bool CanExecute(object pParameter)
		{
			// With no predicate the cast is skipped, so any parameter is accepted.
			return m_CanExecuteDel == null || m_CanExecuteDel((T)pParameter);
		}

		public void Execute(object pParameter)
		{
			m_ExecuteDel((T)pParameter);
		}

		public void RaiseCanExecuteChanged()
		{
			if ( m_CanExecuteChangedHandlers != null )
				m_CanExecuteChangedHandlers(this, EventArgs.Empty);
		}
	}
}
