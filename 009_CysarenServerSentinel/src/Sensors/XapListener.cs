/*
 * Connects an xAP listener with heartbeats to the generic EventDispatcher. StartListening creates
 * the listener and hooks its unfiltered message event, and StopListening unhooks it and disposes
 * it. Each incoming message first records its source address in a filter cache, raising
 * FilterCacheChanged the first time a source is seen, and is then handed to EventOccured.
 * MatchFilter then decides, per registration, whether a message reaches it by comparing the
 * message source with that registration's filter strings, and it never delivers heartbeats.
 */
#region --- using directives --------------------------------------------
using System;
using System.Collections.Generic;
using System.Linq;
using Cysaren.DataModel.Utils;
using Jam.Diagnostics.Logging;
using KCS.xAP.Framework.Message;
using KCS.xAP.Framework.Transport;
#endregion --- using directives -----------------------------------------

namespace Cysaren.ServerSentinel.Sensors
{
    public class XapListener : EventDispatcher<xAPMessageEventArgs>
    {
        #region --- static part -------------------------------------------        
        private static readonly ILog logger = LogManager.GetLogger(typeof(XapListener));
        /// <summary>
        /// Set by StartListening and cleared by StopListening, so it is null while the listener is
        /// not running.
        /// </summary>
        private xAPListenerWithHeartbeat mxAPListenerWithHeartbeat;
        /// <summary>
        /// Forms the xAP source name together with the machine name, e.g.
        /// "Cysaren.ServerSentinel.WEB-01".
        /// </summary>
        private const string cXapSourcePrefix = "Cysaren.ServerSentinel.";
        #endregion --- static part ----------------------------------------
        
        public xAPListenerWithHeartbeat ListenerInstance
        {
            get
            {
                return mxAPListenerWithHeartbeat;
            }
        }

        public virtual bool CatchAllMessageTypes
        {
            get { return mCatchAllMessageTypes; }
            set { mCatchAllMessageTypes = value; }
        }

        public XapListener(ListenMode pListenMode) : base(pListenMode)
        {
        }

        /// <summary>
        /// Starts the xAP listener (port 3639, with heartbeats for this host's xAP address) and the
        /// filter cache; called by the first Register.
        /// </summary>
        protected override object StartListening()
        {
            mxAPListenerWithHeartbeat = new xAPListenerWithHeartbeat(cXapSourcePrefix + bXapInstanceName());
            // Listener must be set before bInitializeFilterCache, which does nothing while
            // Listener is null.
            Listener = mxAPListenerWithHeartbeat;

            bInitializeFilterCache();

            logger.Info("xAP - started listener", null);

            return mxAPListenerWithHeartbeat;
        }

        /// <summary>
        /// The machine name as an xAP instance: letters, digits and '-' only.
        /// </summary>
        private static string bXapInstanceName()
        {
            // Each character that is not a letter or digit becomes '-', so "srv_01.lan" becomes
            // "srv-01-lan".
            var name = new string(Environment.MachineName.Select(c => char.IsLetterOrDigit(c) ? c : '-').ToArray());
            return name.Length > 0 ? name : "localhost";
        }

        /// <summary>
        /// MatchFilter override - checks for the xAP Source.VendorDeviceInstance property to match
        /// one of the entries inside pEventData.EventDataFilter
        /// </summary>
        /// <param name="pEventData">EventData for filter - pEventData.EventDataFilter is processed as msg source</param>
        /// <param name="pArgs">Actual received message is tested for matching the filter condition</param>
        /// <returns>true if condition(s) match</returns>
        public override bool MatchFilter(IReceiveEventDispatchData<xAPMessageEventArgs> pEventData, xAPMessageEventArgs pArgs)
        {
            var m = pArgs.Message;

            // Heartbeats still enter the filter cache but never reach subscribers, even when their
            // source matches.
            if (m.IsHeartbeat())
                return false;

            // An empty filter list matches nothing; a match needs exact equality with the whole
            // VendorDeviceInstance string.
            foreach(var filterString in pEventData.EventDataFilter)
            {
                if (filterString.Equals(m.Header.Source.VendorDeviceInstance))
                    return true;
            }

            return false;
        }

        #region filter cache handling for incoming xAP messages

        #region --- static part -------------------------------------------
        /// <summary>
        /// Holds source addresses seen so far; values are always null, so it works as a set, and
        /// every access locks on the dictionary itself.
        /// </summary>
        private readonly Dictionary<string, object> mFilterCache = new Dictionary<string, object>();
        private bool mCatchAllMessageTypes = true;
        #endregion --- static part ---------------------------------------

        /// <summary>
        /// this delegate used for all arising events regarding filter cache entries
        /// </summary>
        public event EventHandler FilterCacheChanged;

        public List<string> FilterCache
        {
            get
            {
                lock(mFilterCache)
                {
                    // Returns a copy, so callers can enumerate it while messages keep adding
                    // sources.
                    return mFilterCache.Keys.ToList();
                }
            }
        }
                    
        private void bInitializeFilterCache()
        {
            if(Listener == null)
                return;

            ((xAPListener)ListenerInstance).eventUnfilteredMessageReceived += OnXapEventUnfilteredMessageReceived;
        }

        private void bStopFilterCache()
        {
            if (Listener != null && ListenerInstance != null)
            {
                ((xAPListener)ListenerInstance).eventUnfilteredMessageReceived -= OnXapEventUnfilteredMessageReceived;
            }
        }

        public override void StopListening()
        {
            // Does nothing if the listener was never started or is already stopped, so a second
            // call is harmless.
            var li = ListenerInstance;

            if(li == null)
                return;

            // The message handler is detached before the listener is disposed.
            bStopFilterCache();

            logger.Info("xAP - stopped listener", null);

            ((xAPListener)ListenerInstance).Dispose();

            // Cleared so that ListenerInstance reports null and a later StartListening creates a
            // new listener.
            mxAPListenerWithHeartbeat = null;
        }


        protected void AddToFilterCache(string pFilterString)
        {
            lock (mFilterCache)
            {
                // A source already present is ignored, so FilterCacheChanged fires once per
                // source, with the source string as sender and null args, while the lock is held.
                if(!mFilterCache.ContainsKey(pFilterString))
                {
                    mFilterCache.Add(
                        pFilterString, 
                        null);

                    if(FilterCacheChanged != null)
                        FilterCacheChanged(pFilterString, null);
                }
            }
        }

        private void bTrackFilterCache(xAPMessage pMsg)
        {
            var m = pMsg;

            if(m == null)
                return;

            // The source header is cast to xAPAddressBase to read its VendorDeviceInstance.
            var s = ((xAPAddressBase)m.Header.Source).VendorDeviceInstance;

            AddToFilterCache(s);
        }
        #endregion filter cache handling for incoming xAP messages

        protected virtual void OnXapEventUnfilteredMessageReceived(object pSender, xAPMessageEventArgs pArgs)
        {
            // The source is cached before dispatch, so it is already listed when subscribers
            // handle the message.
            bTrackFilterCache(pArgs.Message);

            base.EventOccured(pArgs);
        }
    }
}
