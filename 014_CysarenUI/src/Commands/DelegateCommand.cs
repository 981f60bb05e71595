using System;

namespace Cysaren.UI.Commands
{
	/// <summary>
	/// Untyped form, so the parameter reaches both delegates as object and no cast can fail.
	/// </summary>
	public class DelegateCommand : DelegateCommand<object>
	{
		public DelegateCommand(Action<Object> pExecute, Predicate<Object> pCanExecute = null) : base(pExecute, pCanExecute)
		{
		}
	}
}
