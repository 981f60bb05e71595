/*
 * Fixes the generic command's parameter type to object and adds a constructor for parameterless
 * delegates, which are wrapped in lambdas that ignore the command parameter.
 */
using System;

namespace Cysaren.UI.Commands
{
	public class DelegateCommand : DelegateCommand<object>
	{
		public DelegateCommand(Action<Object> pExecute, Predicate<Object> pCanExecute = null) : base(pExecute, pCanExecute)
		{
		}

		/// <summary>
		/// Parameterless form: the command parameter is ignored by both delegates.
		/// </summary>
		public DelegateCommand(Action pExecute, Func<bool> pCanExecute = null)
			: base(WrapExecute(pExecute), pCanExecute == null ? (Predicate<Object>) null : o => pCanExecute())
		{
		}

		private static Action<Object> WrapExecute(Action pExecute)
		{
			// This check is needed here because the base constructor only ever sees the wrapping
			// lambda, which is never null.
			if ( pExecute == null )
				throw new ArgumentNullException(nameof(pExecute));
			return o => pExecute();
		}
	}
}
