/*
 * Turns a bound Action into an ICommand for WPF bindings by wrapping it in a nested
 * DelegateCommand subclass. That subclass's Execute catches any exception from the action and
 * shows its message in an error dialog instead of letting it propagate. Conversion runs one way
 * only.
 */
using System;
using System.Windows.Input;
using System.Windows.Data;
using System.Globalization;

using DevExpress.Mvvm;
using Cysaren.UI.TaskDialogs;

namespace Cysaren.ServerSentinel.GUI.Controls
{
    [ValueConversion(typeof(Action), typeof(ICommand))]
    public class ActionToCommandConverter : IValueConverter
    {
        public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            // A value that is not an Action throws InvalidCastException here, and each conversion
            // builds a new command object.
            return new ActionDelegateCommand((Action)pValue);
        }

        public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            throw new NotSupportedException();
        }

        private class ActionDelegateCommand : DelegateCommand
        {
            public ActionDelegateCommand(Action pExecuteMethod) : base(pExecuteMethod)
            {
            }

            public override void Execute(object pParameter)
            {
                try
                {
                    base.Execute(pParameter);
                }
                catch (Exception pException)
                {
                    TaskDialog.ShowDialog("An error occurred", pException.Message, TaskDialogButtons.Ok, TaskDialogIcon.Error, null);
                }
            }
        }
    }
}
