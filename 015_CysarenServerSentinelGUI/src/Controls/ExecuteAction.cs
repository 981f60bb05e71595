/*
 * Trigger action that runs its Target on a thread-pool task and exposes IsExecuting while the work
 * runs. The Target may be either an Action or an IExecutableMetadata. Any failure, including a
 * Target of neither kind, is shown as an error dialog rather than thrown.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interactivity;
using Cysaren.UI.TaskDialogs;
using Cysaren.ServerSentinel.Metadata;

namespace Cysaren.ServerSentinel.GUI.Controls
{
    public class ExecuteAction : TriggerAction<DependencyObject>
    {
        public static readonly DependencyProperty TargetProperty =
            DependencyProperty.Register("Target", typeof(object), typeof(ExecuteAction), new PropertyMetadata(null));

        public object Target
        {
            get { return GetValue(TargetProperty); }
            set { SetValue(TargetProperty, value); }
        }

        /// <summary>
        /// Only this class holds the key, so bindings can observe IsExecuting but cannot set it.
        /// </summary>
        private static readonly DependencyPropertyKey IsExecutingPropertyKey =
            DependencyProperty.RegisterReadOnly("IsExecuting", typeof(bool), typeof(ExecuteAction), new PropertyMetadata(false));

        public static readonly DependencyProperty IsExecutingProperty = IsExecutingPropertyKey.DependencyProperty;

        public bool IsExecuting
        {
            get { return (bool)GetValue(IsExecutingProperty); }
            private set { SetValue(IsExecutingPropertyKey, value); }
        }

        /// <summary>
        /// TriggerAction.Invoke returns void, so nothing awaits this method, and the catch block
        /// below is the only place its failures are handled.
        /// </summary>
        protected override async void Invoke(object pParameter)
        {
            try
            {
                IsExecuting = true;
                Action action = Target as Action;
                if (action != null)
                {
                    // The awaited task rethrows any exception from the action, so that exception
                    // reaches the catch below.
                    await Task.Run(action);
                }
                else
                {
                    var executable = Target as IExecutableMetadata;
                    if (executable != null)
                    {
                        await Task.Run(() => { executable.Execute(); });
                    }
                    else
                    {
                        // Also reached when Target is null.
                        throw new InvalidOperationException();
                    }
                }
            }
            catch (Exception exc)
            {
                TaskDialog.ShowDialog("An error occurred", exc.Message, TaskDialogButtons.Ok, TaskDialogIcon.Error, null);
            }
            finally
            {
                // Runs after both success and failure, so IsExecuting never stays true after an
                // error.
                IsExecuting = false;
            }
        }
    }
}
