using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;

namespace Briderix.Snmp
{
    /// <summary>
    /// ComponentBase serves as the base class for many of the PowerTCP components. It saves the developer from having to implement the designer, 
    /// serialization, and invocation features. It also makes it easier to hide the bulk of the internal plumbing. 
    /// </summary>
    public class ComponentBase : Component
    {
        internal ComponentBase()
        {
            // Encoding.Default depends on the platform and machine settings, so byte and string
            // conversions can differ between machines unless this is set.
            Encoding = Encoding.Default;
            Tag = null;
            // Created once and never replaced, so callers can lock on it for the component's
            // lifetime.
            SyncRoot = new object();
        }

        public object Deserialize(Stream serializedObject)
        {
            // Simple assembly format resolves types by assembly name without requiring the exact
            // assembly version to match.
            var deserializer = new BinaryFormatter { AssemblyFormat = FormatterAssemblyStyle.Simple };
            return deserializer.Deserialize(serializedObject);
        }

        public void Serialize(object objectToSerialize, Stream destination)
        {
            var deserializer = new BinaryFormatter();
            deserializer.Serialize(destination, objectToSerialize);
        }

        private ISynchronizeInvoke syncObject;

        public ISynchronizeInvoke SynchronizingObject
        {
            get
            {
                try
                {
                    // Discovery runs only in design mode and only while no object has been
                    // assigned. Once found, the result is cached in syncObject.
                    if ((syncObject == null) && DesignMode)
                    {
                        // attempt to auto-discover the form that the component is 
                        // being placed on
                        var host = (IDesignerHost)GetService(typeof(IDesignerHost));

                        if ((host != null) && (host.RootComponent != null))
                        {
                            // The root component is used only when it implements
                            // ISynchronizeInvoke. Otherwise the property stays null and events run
                            // on the raising thread.
                            if (host.RootComponent is ISynchronizeInvoke)
                            {
                                syncObject = host.RootComponent as ISynchronizeInvoke;
                            }
                        }
                    }
                }
                catch (Exception)
                { }

                return syncObject;
            }

            set
            {
                syncObject = value;
            }
        }

        public object SyncRoot { get; private set; }

        public void Marshal(string message, object state)
        {
            OnUserState(new UserStateEventArgs(message, state));
        }

        public void Marshal(Exception exception)
        {
            OnError(new ErrorEventArgs(exception));
        }

        internal class WorkItem
        {
            internal readonly object[] Arguments;
            internal readonly Delegate Handler;

            /// <summary>
            /// With params, a call with no extra arguments yields an empty array, while an explicit
            /// null yields a null array.
            /// </summary>
            internal WorkItem(Delegate method, params object[] parameters)
            {
                Arguments = parameters;
                Handler = method;
            }
        }

        internal virtual void ExecuteWork(WorkItem cparams) { }

        /// <summary>
        /// The signature fits a thread-pool callback. Exceptions from ExecuteWork are routed to the
        /// Error event rather than escaping the worker thread. State that is not a WorkItem reaches
        /// ExecuteWork as null.
        /// </summary>
        internal void RunWorker(object state)
        {
            try
            {
                // A thread's name can be set only once, and a second assignment throws, so only
                // unnamed threads are named.
                if (Thread.CurrentThread.Name == null)
                {
                    Thread.CurrentThread.Name = "PowerTCP Worker";
                }

                ExecuteWork(state as WorkItem);
            }
            catch (Exception ex)
            {
                // If an Error handler throws while running on this thread, that exception leaves
                // RunWorker.
                Marshal(ex);
            }
        }

        internal void RaiseEvent(Delegate method, EventArgs e, bool synchronous)
        {
            // A null delegate means there are no subscribers, and nothing is raised.
            if (method != null)
            {
                // Handlers are marshalled only when a synchronizing object exists and the caller
                // is on a different thread. Otherwise they run on the calling thread, and
                // DynamicInvoke wraps any exception a handler throws in a
                // TargetInvocationException.
                if ((SynchronizingObject != null) && SynchronizingObject.InvokeRequired)
                {
                    if (synchronous)
                    {
                        SynchronizingObject.Invoke(method, new object[] { this, e });
                    }
                    else
                    {
                        // BeginInvoke returns at once, so the handler runs later on the
                        // synchronizing object's thread, after this method has returned.
                        SynchronizingObject.BeginInvoke(method, new object[] { this, e });
                    }
                }
                else
                {
                    method.DynamicInvoke(new object[] { this, e });
                }
            }
        }

        private EventHandler<UserStateEventArgs> UserStateEvent;

        protected virtual void OnUserState(UserStateEventArgs e)
        {
            // Raised asynchronously, so a background worker reporting progress is not blocked by
            // the handler.
            RaiseEvent(UserStateEvent, e, false);
        }

        /// <summary>
        /// Triggered when a background task reports a message and user state.
        /// </summary>
        public event EventHandler<UserStateEventArgs> UserState
        {
            // Lock-free subscribe. Delegate.Combine builds a new delegate, and CompareExchange
            // stores it only if the field still holds the snapshot read. If another thread changed
            // it in between, the loop retries with the newer value so no handler is lost.
            add
            {
                EventHandler<UserStateEventArgs> eventHandler;
                EventHandler<UserStateEventArgs> comparand = UserStateEvent;
                do
                {
                    eventHandler = comparand;
                    EventHandler<UserStateEventArgs> value2 = (EventHandler<UserStateEventArgs>)(Delegate.Combine(eventHandler, value));
                    comparand = Interlocked.CompareExchange(ref UserStateEvent, value2, eventHandler);
                }
                while (comparand != eventHandler);
            }
            remove
            {
                EventHandler<UserStateEventArgs> eventHandler;
                EventHandler<UserStateEventArgs> comparand = UserStateEvent;
                do
                {
                    eventHandler = comparand;
                    // Delegate.Remove drops the last occurrence of the handler. Removing a handler
                    // that is not subscribed leaves the field unchanged, and removing the only one
                    // sets it to null.
                    EventHandler<UserStateEventArgs> value2 = (EventHandler<UserStateEventArgs>)(Delegate.Remove(eventHandler, value));
                    comparand = Interlocked.CompareExchange(ref UserStateEvent, value2, eventHandler);
                }
                while (comparand != eventHandler);
            }
        }

        private EventHandler<ErrorEventArgs> ErrorEvent;

        /// <summary>
        /// Raises the Error event for an exception that occurred while processing a background task.
        /// </summary>
        protected virtual void OnError(ErrorEventArgs e)
        {
            RaiseEvent(ErrorEvent, e, false);
        }

        /// <summary>
        /// Triggered when an error occurs while processing a background task.
        /// </summary>
        public event EventHandler<ErrorEventArgs> Error
        {
            // Same compare-and-swap pattern as UserState, so concurrent add and remove never
            // overwrite each other.
            add
            {
                EventHandler<ErrorEventArgs> eventHandler;
                EventHandler<ErrorEventArgs> comparand = ErrorEvent;
                do
                {
                    eventHandler = comparand;
                    EventHandler<ErrorEventArgs> value2 = (EventHandler<ErrorEventArgs>)(Delegate.Combine(eventHandler, value));
                    comparand = Interlocked.CompareExchange(ref ErrorEvent, value2, eventHandler);
                }
                while (comparand != eventHandler);
            }
            remove
            {
                EventHandler<ErrorEventArgs> eventHandler;
                EventHandler<ErrorEventArgs> comparand = ErrorEvent;
                do
                {
                    eventHandler = comparand;
                    EventHandler<ErrorEventArgs> value2 = (EventHandler<ErrorEventArgs>)(Delegate.Remove(eventHandler, value));
                    comparand = Interlocked.CompareExchange(ref ErrorEvent, value2, eventHandler);
                }
                while (comparand != eventHandler);
            }
        }

        /// <summary>
        /// Gets/sets the Encoding object used by the component when converting between bytes and strings.
        /// </summary>
        public virtual Encoding Encoding { get; set; }

        /// <summary>
        /// Gets/sets the user (custom) defined tag object for the component.
        /// </summary>
        public object Tag { get; set; }
    }

    /// <summary>
    /// UserStateEventArgs is the container for call-back information associated with a <b>UserState</b> event.
    /// </summary>
    public class UserStateEventArgs : EventArgs
    {
        internal UserStateEventArgs(string message, object state)
        {
            Message = message;
            UserState = state;
        }

        /// <summary>
        /// Returns the message from the background thread.
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Returns the user data associated with the message/data sent during the UserState event. 
        /// </summary>
        public object UserState { get; private set; }
    }

    /// <summary>
    /// Argument for the event handler that fires when an error occurs while processing a background task.
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        private Exception Exception;

        public ErrorEventArgs(Exception exception)
        {
            Exception = exception;
        }

        /// <summary>
        /// Retrieves the exception cause by the error.
        /// </summary>
        /// <returns>Returns the error that generated the error event.</returns>
        public Exception GetException()
        {
            return Exception;
        }
    }

    /// <summary>
    /// BriderixLicenseException is the base class for all licensing-related exceptions in the software.
    /// </summary>
    /// <remarks>Generally, this exception indicates that the developer has not acquired the proper license agreement 
    /// or has acquired a lapsed license for trial software.
    /// <para>
    /// For more information about this exception, review the inner exceptions.
    /// </para>
    /// </remarks>
    [Serializable]
    public class BriderixLicenseException : Exception
    {
        internal BriderixLicenseException(string message)
            : base(message)
        {}

        internal BriderixLicenseException(string message, Exception exception)
            : base(message, exception)
        {}
    }

    /// <summary>
    /// LicenseInvalidException is the base class for all invalid-license type exceptions.
    /// </summary>
    [Serializable]
    internal abstract class LicenseInvalidException : BriderixLicenseException
    {
        /// <summary>
        /// The license file path from FindLicenseFile is prefixed to the message when the exception
        /// is constructed.
        /// </summary>
        internal LicenseInvalidException(string message)
            : base(Licensing.DeveloperLicense.FindLicenseFile() + ": " + message)
        {}
    }

    /// <summary>
    /// LicenseFormatException may occur when contents of the license are not in the proper format.
    /// </summary>
    [Serializable]
    internal class LicenseFormatException : LicenseInvalidException
    {
        internal LicenseFormatException(string details)
            : base("The license is not in a proper format: " + details)
        {}
    }

    /// <summary>
    /// LicensePluginException occurs when the developer license provider throws an uncaught exception.
    /// </summary>
    [Serializable]
    internal class LicensePluginException : BriderixLicenseException
    {
        internal LicensePluginException(string message)
            : base(message)
        {}
    }

    /// <summary>
    /// LicenseVerificationException indicates that the license could not be verified.
    /// </summary>
    [Serializable]
    internal class LicenseVerificationException : LicenseInvalidException
    {
        internal LicenseVerificationException(string details)
            : base("The license could could not be verified: " + details)
        {}
    }

    /// <summary>
    /// LicenseNotFoundException indicates that the license file was not found.
    /// </summary>
    [Serializable]
    internal class LicenseNotFoundException : BriderixLicenseException
    {
        internal LicenseNotFoundException(string file)
            : base("The license file could not be found: " + file)
        {}
    }

    /// <summary>
    /// LicenseBadDeveloperFileException indicates that the developer license file could not be loaded.
    /// </summary>
    [Serializable]
    internal class LicenseBadDeveloperFileException : BriderixLicenseException
    {
        internal LicenseBadDeveloperFileException(string file, Exception exception)
            : base("The developer license file ('" + file + "') could not be loaded. " +
                   "See the inner exception for more information.", exception)
        {}
    }

    internal class EmbeddedLicense
    {
    }
}
