#region --- using directives --------------------------------------------
using System;
using System.Collections.Generic;
using System.Threading;
using Jam.Diagnostics.Logging;
#endregion --- using directives -----------------------------------------

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// How a dispatcher hands events to its receivers: OneWay queues each delivery on the thread pool and
    /// does not wait; Editor delivers on the listener's thread, in the order the events arrive.
    /// </summary>
    public enum ListenMode
    {
        OneWay,
        Editor
    }

    /// <summary>
    /// A receiver of dispatched events: the dispatcher hands it every event that its filter matches.
    /// </summary>
    public interface IReceiveEventDispatchData<in T> where T : EventArgs
    {
        /// <summary>
        /// The filter strings the dispatcher's MatchFilter compares an event with.
        /// </summary>
        IList<string> EventDataFilter { get; }

        /// <summary>
        /// Where the receiver expects its events from (empty: any source).
        /// </summary>
        string EventDataSource { get; }

        /// <summary>
        /// Set by the dispatcher while the receiver is registered.
        /// </summary>
        bool IsListening { get; set; }

        /// <summary>
        /// Called for each matching event.
        /// </summary>
        void AsynchronousEvent(T pArgs);
    }

    /// <summary>
    /// Shares one listener among many receivers: the listener is started by the first Register and
    /// stopped by the last Deregister; every event the listener reports through EventOccured goes to each
    /// registered receiver whose filter matches.
    /// </summary>
    public abstract class EventDispatcher<T> where T : EventArgs
    {
        #region --- static part -------------------------------------------
        private static readonly ILog logger = LogManager.GetLogger(typeof(EventDispatcher<T>));
        #endregion --- static part ----------------------------------------

        private readonly List<IReceiveEventDispatchData<T>> mReceivers = new List<IReceiveEventDispatchData<T>>();
        private readonly ListenMode mListenMode;

        protected EventDispatcher(ListenMode pListenMode)
        {
            mListenMode = pListenMode;
        }

        public ListenMode ListenMode
        {
            get { return mListenMode; }
        }

        /// <summary>
        /// The running listener, set by StartListening; null while nothing listens.
        /// </summary>
        protected object Listener { get; set; }

        /// <summary>
        /// A snapshot of the registered receivers.
        /// </summary>
        public IList<IReceiveEventDispatchData<T>> Receivers
        {
            get
            {
                lock (mReceivers)
                    return mReceivers.ToArray();
            }
        }

        /// <summary>
        /// Adds a receiver (once) and starts the listener if it is not running.
        /// </summary>
        public virtual void Register(IReceiveEventDispatchData<T> pReceiver)
        {
            if (pReceiver == null)
                return;

            lock (mReceivers)
            {
                if (!mReceivers.Contains(pReceiver))
                    mReceivers.Add(pReceiver);
                pReceiver.IsListening = true;

                if (Listener == null)
                {
                    Listener = StartListening();
                    logger.Debug("listener started for " + GetType().Name);
                }
            }
        }

        /// <summary>
        /// Removes a receiver; the listener stops when no receiver is left.
        /// </summary>
        public virtual void Deregister(IReceiveEventDispatchData<T> pReceiver)
        {
            if (pReceiver == null)
                return;

            lock (mReceivers)
            {
                mReceivers.Remove(pReceiver);
                pReceiver.IsListening = false;

                if (mReceivers.Count == 0 && Listener != null)
                {
                    StopListening();
                    Listener = null;
                }
            }
        }

        /// <summary>
        /// Starts the listener and returns it (it becomes <see cref="Listener"/>).
        /// </summary>
        protected abstract object StartListening();

        /// <summary>
        /// Stops the listener.
        /// </summary>
        public abstract void StopListening();

        /// <summary>
        /// True when the event is meant for the receiver.
        /// </summary>
        public abstract bool MatchFilter(IReceiveEventDispatchData<T> pEventData, T pArgs);

        /// <summary>
        /// Hands an event to every registered receiver whose filter matches. A failing receiver is logged
        /// and does not keep the event from the others.
        /// </summary>
        public virtual void EventOccured(T pArgs)
        {
            foreach (var receiver in Receivers)
            {
                bool match;
                try
                {
                    match = MatchFilter(receiver, pArgs);
                }
                catch (Exception ex)
                {
                    logger.Error("event filter failed", ex);
                    continue;
                }

                if (!match)
                    continue;

                var r = receiver;
                if (mListenMode == ListenMode.OneWay)
                    ThreadPool.QueueUserWorkItem(_ => bDeliver(r, pArgs));
                else
                    bDeliver(r, pArgs);
            }
        }

        private static void bDeliver(IReceiveEventDispatchData<T> pReceiver, T pArgs)
        {
            try
            {
                pReceiver.AsynchronousEvent(pArgs);
            }
            catch (Exception ex)
            {
                logger.Error("event receiver failed", ex);
            }
        }
    }
}
