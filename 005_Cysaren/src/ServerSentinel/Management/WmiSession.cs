/*
 * Gives typed access to WMI on one host: queries, instance and static method calls, and event
 * subscriptions. Each operation reads the WMI namespace from the NamespaceAttribute on the wrapper
 * type. It then gets a connected ManagementScope through GetManagementScope, which first probes
 * the host's TCP port 135, and turns returned objects into WmiWrapperBase subclasses by
 * reflection. On any failure the pool entry for host, namespace and credentials is removed, and a
 * COM error equal to HResult.RpcDisconnected gets exactly one retry. Events are observed either
 * through an EventArrived handler polled for cancellation or through a background loop that waits
 * for one event at a time with a 5-second timeout.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Jam.Diagnostics.Logging;
using Jam.Net;
using Jam.Runtime.InteropServices;
using Cysaren.ServerSentinel.Net;


namespace Cysaren.ServerSentinel.Management
{
    /// <summary>
    /// One session targets one host with one fixed set of credentials, all set by the constructor
    /// and read-only afterwards.
    /// </summary>
    public class WmiSession
    {
        /// <summary>
        /// Static, so it is shared by every session in the process; entries are keyed by
        /// CalculateConnectionKey over host, namespace and credentials, so sessions with the same
        /// values address the same entry.
        /// </summary>
        private static readonly ConcurrentDictionary<int, ManagementScope> _connectionPool = new ConcurrentDictionary<int, ManagementScope>();
        private readonly string _domain;
        private readonly string _host;
        private readonly string _password;
        private readonly string _username;
        private static readonly ILog _log = LogManager.GetLogger(typeof(WmiSession));


        /// <summary>
        /// Targets the local machine with no username, password or domain, so the connection runs
        /// under the caller's own identity.
        /// </summary>
        public WmiSession()
        {
            _host = Environment.MachineName;
        }

        /// <summary>
        /// A null credential leaves username, password and domain null, which CreateManagementScope
        /// treats as connecting under the current identity.
        /// </summary>
        public WmiSession(string pHost, Credential pCredentials)
        {
            _host = pHost;

            if (pCredentials != null)
            {
                var networkCredential = pCredentials.ToNetworkCredential();

                _username = networkCredential.UserName;
                _password = networkCredential.Password;
                _domain = networkCredential.Domain;
            }
        }

        public WmiSession(string pHost, string pUsername, string pPassword, string pDomain)
        {
            _host = pHost;
            _username = pUsername;
            _password = pPassword;
            _domain = pDomain;
        }

        /// <summary>
        /// Returns an AssociatorsOfQuery bound to this session and the given instance; the session
        /// supplies the connection when the query runs.
        /// </summary>
        public IAssociatorsOfQuery<T> AssociatorsOf<T>(T pInstance) where T : WmiWrapperBase
        {
            return new AssociatorsOfQuery<T>(this, pInstance);
        }

        /// <summary>
        /// Combines the hash codes by XOR, skipping null credential parts. A host and namespace
        /// alone give hash(host) ^ hash(namespace); adding a username XORs in one more hash. Host
        /// and namespace must be non-empty or ArgumentNullException is thrown, even though the
        /// value may be empty rather than null.
        /// </summary>
        private static int CalculateConnectionKey(string pHostname, 
                                                  string pNamespace, 
                                                  string pUsername, 
                                                  string pPassword, 
                                                  string pDomain)
        {
            if(string.IsNullOrEmpty(pHostname)) throw new ArgumentNullException(nameof(pHostname));
            if(string.IsNullOrEmpty(pNamespace)) throw new ArgumentNullException(nameof(pNamespace));

            var result = pHostname.GetHashCode() ^ pNamespace.GetHashCode();

            if (pUsername != null) result ^= pUsername.GetHashCode();
            if (pPassword != null) result ^= pPassword.GetHashCode();
            if (pDomain != null) result ^= pDomain.GetHashCode();

            return result;
        }

        /// <summary>
        /// When T0 is exactly WmiWrapperBase, picks the concrete wrapper at run time. It searches
        /// the assembly of the session's runtime type for a WmiWrapperBase subclass whose simple
        /// name equals the WMI class name, so an object of class Win32_Service maps to a type named
        /// Win32_Service if one exists, and to GenericWmiWrapper otherwise. Any other T0 is used as
        /// is. The chosen type needs a constructor taking (ManagementBaseObject, WmiSession), or
        /// Activator.CreateInstance throws.
        /// </summary>
        private static T0 CreateInstanceFromManagementBaseObject<T0>(WmiSession pSession, ManagementBaseObject pInstance) where T0 : WmiWrapperBase
        {
            var type = typeof(T0);

            if (type == typeof(WmiWrapperBase))
            {
                var className = pInstance.ClassPath.ClassName;
                var fittingType = pSession
                                    .GetType()
                                    .Assembly
                                    .GetTypes()
                                    .FirstOrDefault(pType => (pType.IsSubclassOf(typeof(WmiWrapperBase)) && pType.Name.Equals(className)));

                if (fittingType == null) fittingType = typeof(GenericWmiWrapper);

                type = fittingType;
            }

            return (T0)Activator.CreateInstance(type, pInstance, pSession);
        }

        /// <summary>
        /// Builds the scope and connects it at once, so authentication or reachability errors
        /// surface here rather than at the first query.
        /// </summary>
        private static ManagementScope CreateManagementScope(string pHost, 
                                                             string pNamespacePath, 
                                                             string pUsername, 
                                                             string pPassword, 
                                                             string pDomain)
        {
            if(string.IsNullOrEmpty(pHost)) throw new ArgumentNullException(nameof(pHost));
            if(string.IsNullOrEmpty(pNamespacePath)) throw new ArgumentNullException(nameof(pNamespacePath));

            // EnablePrivileges lets calls use privileges the caller holds but that are disabled by
            // default, such as those some WMI methods need.
            var connectionOptions = new ConnectionOptions {EnablePrivileges = true};

            // Credentials are applied only for remote hosts, because WMI rejects explicit user
            // credentials on local connections. An empty username also falls back to the current
            // identity.
            if (!Network.IsLocalHost(pHost))
            {
                if (!string.IsNullOrEmpty(pUsername))
                {
                    connectionOptions.Username = pUsername;
                    connectionOptions.Password = pPassword;

                    // With a domain, the authority string selects NTLM authentication against that
                    // domain, e.g. domain "CORP" gives "ntlmdomain:CORP".
                    if (!string.IsNullOrEmpty(pDomain)) connectionOptions.Authority = $"ntlmdomain:{pDomain}";
                }
            }

            var path = new ManagementPath {Server = pHost, NamespacePath = pNamespacePath};
            var scope = new ManagementScope(path, connectionOptions);

            scope.Connect();

            return scope;
        }

        /// <summary>
        /// Runs a raw WQL string in an explicitly given namespace and wraps every result as
        /// GenericWmiWrapper.
        /// </summary>
        public IEnumerable<GenericWmiWrapper> ExecuteQuery(string pQuery, 
                                                           string pNamespacePath, 
                                                           bool pSingleResult = false)
        {
            return ExecuteQuery<GenericWmiWrapper>(new WqlObjectQuery(pQuery), pNamespacePath, pSingleResult);
        }

        /// <summary>
        /// The namespace comes from TResult's NamespaceAttribute; a type without that attribute
        /// yields null here and the property access throws.
        /// </summary>
        public IEnumerable<TResult> ExecuteQuery<TResult>(ObjectQuery pQuery, bool pSingleResult = false) where TResult : WmiWrapperBase
        {
            var path = typeof(TResult)
                                .GetCustomAttribute<NamespaceAttribute>()
                                .Namespace;

            return ExecuteQuery<TResult>(pQuery, path, pSingleResult);
        }

        /// <summary>
        /// Materializes all results into a list while the searcher and collection are still open,
        /// so callers get a complete list and never enumerate live WMI objects. pRetryOnError is
        /// true only on the first call; the retry passes false, so a second RPC disconnect is
        /// rethrown instead of looping.
        /// </summary>
        private IEnumerable<T0> ExecuteQuery<T0>(ObjectQuery pQuery, 
                                                 string pNamespacePath, 
                                                 bool pSingleResult = false, 
                                                 bool pRetryOnError = true) where T0 : WmiWrapperBase
        {
            IEnumerable<T0> result;
            var scopeToUse = GetManagementScope(pNamespacePath);

            try
            {
                using (var searcher = new ManagementObjectSearcher(scopeToUse, pQuery))
                {
                    using (var collection = searcher.Get())
                    {
                        var list = new List<T0>();

                        foreach (var managementBaseObject in collection)
                        {
                            using (managementBaseObject)
                            {
                                var instance = CreateInstanceFromManagementBaseObject<T0>(this, managementBaseObject);
                    
                                list.Add(instance);

                                // With pSingleResult, the loop stops after the first object, so
                                // the list holds at most one wrapper.
                                if (pSingleResult)
                                {
                                    result = list;
                                    break;
                                }
                            }
                        }

                        result = list;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure drops the pool entry for this host, namespace and credentials before
                // deciding whether to retry, including errors that are then rethrown.
                RemoveConnectionFromPool(pNamespacePath);

                var comEx = ex as System.Runtime.InteropServices.COMException;

                // Only a COMException whose ErrorCode equals HResult.RpcDisconnected is retried;
                // every other exception is rethrown unchanged by the bare throw, keeping its stack
                // trace.
                if (pRetryOnError && comEx != null && comEx.ErrorCode == HResult.RpcDisconnected)
                {
                    _log.Debug(string.Empty, ex);
                    _log.InfoFormat("Connection to {0} was lost, reconnecting.", _host);
                    result = ExecuteQuery<T0>(pQuery, pNamespacePath, pSingleResult, false);

                    return result;
                }

                throw;
            }

            return result;
        }

        /// <summary>
        /// Checks existence by selecting every instance of the class named like T in T's namespace.
        /// It returns true when at least one instance exists, and the full result set is built
        /// before Any is evaluated.
        /// </summary>
        public bool ExistsClass<T>() where T : WmiWrapperBase
        {
            var namespacePath = typeof(T)
                                    .GetCustomAttribute<NamespaceAttribute>()
                                    .Namespace;
            var className = typeof(T).Name;
            var query = string.Format(CultureInfo.InvariantCulture, "SELECT * FROM {0}", className);

            return ExecuteQuery(query, namespacePath).Any();
        }

        /// <summary>
        /// Each call builds and connects a new scope.
        /// </summary>
        private ManagementScope GetManagementScope(string pNamespacePath)
        {
            // Opening and closing a TCP connection to port 135, the RPC endpoint mapper WMI uses,
            // makes an unreachable host fail with a SocketException before any WMI connection
            // attempt.
            using (var client = new TcpClient(_host, 135))
            {
            }

            var retVal = CreateManagementScope(_host, pNamespacePath, _username, _password, _domain);

            return retVal;
        }

        /// <summary>
        /// Calls a method on one existing instance, addressed by the wrapper's ObjectPath; the
        /// object is bound to the scope only inside ExecuteMethodCall, so a retry rebinds it to a
        /// fresh scope.
        /// </summary>
        public IDictionary<string, object> InvokeMethod<T>(T pInstance, 
                                                           string pMethodName, 
                                                           IDictionary<string, object> pParameters) where T : WmiWrapperBase
        {
            var objectPath = new ManagementPath(pInstance.ObjectPath);

            return ExecuteMethodCall<T>(pScope => new ManagementObject(pScope, objectPath, null), pMethodName, pParameters, true);
        }

        /// <summary>
        /// Calls a class-level method; the class path is T's simple name, so the wrapper type must
        /// be named exactly like the WMI class.
        /// </summary>
        public IDictionary<string, object> InvokeStaticMethod<T>(string pMethodName, 
                                                                 IDictionary<string, object> pParameters) where T : WmiWrapperBase
        {
            var objectPath = new ManagementPath(typeof(T).Name);

            return ExecuteMethodCall<T>(pScope => new ManagementClass(pScope, objectPath, null), pMethodName, pParameters, true);
        }

        /// <summary>
        /// pScopeHandler creates the target object from whichever scope is current, which lets the
        /// single retry rebuild the target on a new connection. Returns every output property by
        /// name, or an empty dictionary when the method produces no output object.
        /// </summary>
        private IDictionary<string, object> ExecuteMethodCall<T0>(Func<ManagementScope, ManagementObject> pScopeHandler, 
                                                                  string pMethodName, 
                                                                  IDictionary<string, object> pParameters, 
                                                                  bool pRetryOnError = true) where T0 : WmiWrapperBase
        {
            IDictionary<string, object> result;
            var namespacePath = typeof(T0).GetCustomAttribute<NamespaceAttribute>().Namespace;
            var scopeToUse = GetManagementScope(namespacePath);

            try
            {
                using (var target = pScopeHandler(scopeToUse))
                using (var methodParameters = target.GetMethodParameters(pMethodName))
                {
                    // A null parameter object means the method declares no input parameters, and
                    // in that case the supplied dictionary is ignored. Each key otherwise must
                    // name a declared input parameter.
                    if (methodParameters != null)
                    {
                        foreach (var parameter in pParameters)
                        {
                            methodParameters[parameter.Key] = parameter.Value;
                        }
                    }

                    using (var output = target.InvokeMethod(pMethodName, methodParameters, null))
                    {
                        var propertiesResult = new Dictionary<string, object>();

                        if (output != null)
                        {
                            // Output properties become a name-to-value dictionary, such as the
                            // method's out parameters; ToDictionary would throw on duplicate
                            // names.
                            propertiesResult = output.Properties.Cast<PropertyData>().ToDictionary(pS => pS.Name, pS => pS.Value);
                        }

                        result = propertiesResult;
                    }
                }
            }
            catch (Exception ex)
            {
                RemoveConnectionFromPool(namespacePath);

                var comEx = ex as System.Runtime.InteropServices.COMException;

                // The retry rule matches ExecuteQuery: one retry on an RPC disconnect, with
                // pRetryOnError false so it cannot recurse further.
                if (pRetryOnError && comEx != null && comEx.ErrorCode == HResult.RpcDisconnected)
                {
                    _log.InfoFormat("Connection to {0} was lost, reconnecting.", _host);
                    _log.Debug(string.Empty, ex);
                    result = ExecuteMethodCall<T0>(pScopeHandler, pMethodName, pParameters, false);

                    return result;
                }

                throw;
            }

            return result;
        }

        /// <summary>
        /// The key must be computed from exactly the same host, namespace and credentials as the
        /// entry to remove, or TryRemove finds nothing and returns quietly.
        /// </summary>
        private void RemoveConnectionFromPool(string pNamespacePath)
        {
            var key = CalculateConnectionKey(_host, pNamespacePath, _username, _password, _domain);
            ManagementScope scope;

            _connectionPool.TryRemove(key, out scope);
        }

        /// <summary>
        /// Returns a SelectQuery builder bound to this session.
        /// </summary>
        public ISelectQuery<T> Query<T>() where T : WmiWrapperBase
        {
            return new SelectQuery<T>(this);
        }

        /// <summary>
        /// Returns an EventQuery builder bound to this session.
        /// </summary>
        public IEventQuery<TEvent> ObserveEvents<TEvent>() where TEvent : WmiWrapperEventBase
        {
            return new EventQuery<TEvent>(this);
        }

        /// <summary>
        /// Uses WmiWrapperBase as the result type, so each event's target object is mapped to a
        /// wrapper by its WMI class name, as in CreateInstanceFromManagementBaseObject.
        /// </summary>
        public Task ObserveEventsAsync<T>(WqlEventQuery pWqlQuery, 
                                          Action<WmiWrapperBase> pOnEvent, 
                                          Action<Exception> pOnError, 
                                          CancellationToken pCancellationToken, 
                                          EventMode pMode = EventMode.SemiSynchronous) where T : WmiWrapperEventBase
        {
            return ObserveEventsAsync<T, WmiWrapperBase>(pWqlQuery, pOnEvent, pOnError, pCancellationToken, pMode);
        }

        /// <summary>
        /// T supplies the namespace through its NamespaceAttribute, and TResult decides how each
        /// event's TargetInstance is wrapped. Only the two listed EventMode values are accepted;
        /// any other value throws InvalidEnumArgumentException before work starts.
        /// </summary>
        public Task ObserveEventsAsync<T, TResult>(WqlEventQuery pWqlQuery, 
                                                   Action<TResult> pCallbackAction, 
                                                   Action<Exception> pErrorAction, 
                                                   CancellationToken pCancellationToken, 
                                                   EventMode pMode = EventMode.SemiSynchronous) where T : WmiWrapperEventBase where TResult : WmiWrapperBase
        {
            if(pWqlQuery == null) throw new ArgumentNullException(nameof(pWqlQuery));
            if(pCallbackAction == null) throw new ArgumentNullException(nameof(pCallbackAction));
            if (pMode != EventMode.SemiSynchronous && pMode != EventMode.Synchronous) throw new InvalidEnumArgumentException(nameof(pMode), (int)pMode, typeof(EventMode));

            if (pMode == EventMode.SemiSynchronous) return ObserveEventsSemiSynchronous<T, TResult>(pWqlQuery, pCallbackAction, pErrorAction, pCancellationToken);

            return ObserveEventsSynchronous<T, TResult>(pWqlQuery, pCallbackAction, pErrorAction, pCancellationToken);
        }

        /// <summary>
        /// The returned task completes only after cancellation is requested. Cancellation is
        /// checked every 100 ms, and the watcher is stopped and then disposed. Events are delivered
        /// on WMI's callback threads, so pCallbackAction may run concurrently with the caller.
        /// </summary>
        private async Task ObserveEventsSynchronous<T, TResult>(WqlEventQuery pWqlQuery, 
                                                               Action<TResult> pCallbackAction, 
                                                               Action<Exception> pErrorAction, 
                                                               CancellationToken pCancellationToken) where T : WmiWrapperEventBase where TResult : WmiWrapperBase
        {
            var namespacePath = typeof(T).GetCustomAttribute<NamespaceAttribute>().Namespace;
            var scopeToUse = GetManagementScope(namespacePath);
            ManagementEventWatcher watcher = null;

            try
            {
                watcher = new ManagementEventWatcher(scopeToUse, pWqlQuery);

                watcher.EventArrived += (pSender, pEventArgs) =>
                                        {
                                            // The event object is disposed after the callback
                                            // returns, so the callback must not keep it.
                                            using (var baseObject = pEventArgs.NewEvent)
                                            {
                                                InvokeAction(this, baseObject, pCallbackAction);
                                            }
                                        };

                watcher.Start();

                while(!pCancellationToken.IsCancellationRequested)
                {
                    await Task.Delay(100);
                }

                watcher.Stop();
            }
            finally
            {
                watcher?.Dispose();
            }
        }

        /// <summary>
        /// Runs on the thread pool; if the token is already cancelled before the task starts,
        /// Task.Run returns a cancelled task and nothing is watched. A new watcher is created for
        /// each event, and the 5-second timeout bounds each wait.
        /// </summary>
        private Task ObserveEventsSemiSynchronous<T, TResult>(WqlEventQuery pWqlQuery, 
                                                          Action<TResult> pCallbackAction, 
                                                          Action<Exception> pErrorAction, 
                                                          CancellationToken pCancellationToken) where T : WmiWrapperEventBase where TResult : WmiWrapperBase
        {
            var resultTask = Task.Run(() =>
                                      {
                                          var namespacePath = typeof(T).GetCustomAttribute<NamespaceAttribute>().Namespace;
                                          var scopeToUse = GetManagementScope(namespacePath);

                                          while(!pCancellationToken.IsCancellationRequested)
                                          {
                                              ManagementEventWatcher watcher = null;
                                              var options = new EventWatcherOptions();

                                              // Bounding each wait means cancellation is noticed
                                              // at most about 5 seconds after it is requested,
                                              // even when no events arrive.
                                              options.Timeout = TimeSpan.FromSeconds(5);

                                              try
                                              {
                                                  watcher = new ManagementEventWatcher(scopeToUse, pWqlQuery, options);

                                                  // WaitForNextEvent blocks until one event arrives or
                                                  // the timeout expires; a timeout throws
                                                  // ManagementException rather than returning null.
                                                  using (var baseObject = watcher.WaitForNextEvent())
                                                  {
                                                      InvokeAction(this, baseObject, pCallbackAction);
                                                  }
                                              }
                                              catch (Exception ex)
                                              {
                                                  var manEx = ex as ManagementException;

                                                  // A timeout is the normal idle case: continue skips
                                                  // error handling, the finally block still disposes
                                                  // the watcher, and the loop re-checks cancellation.
                                                  if (manEx != null && manEx.ErrorCode == ManagementStatus.Timedout)
                                                  {
                                                      continue;
                                                  }

                                                  // Other errors reconnect before reporting. If
                                                  // GetManagementScope itself throws here, the
                                                  // exception leaves the loop and the task ends
                                                  // faulted. Otherwise pErrorAction receives the
                                                  // original error and watching resumes.
                                                  RemoveConnectionFromPool(namespacePath);
                                                  scopeToUse = GetManagementScope(namespacePath);
                                                  pErrorAction(ex);
                                              }
                                              finally
                                              {
                                                  watcher?.Dispose();
                                              }
                                          }
                                      }, pCancellationToken);

            return resultTask;
        }

        /// <summary>
        /// Extracts the object an intrinsic event refers to, such as the created or deleted
        /// instance carried in its TargetInstance property, and passes its wrapper to the callback.
        /// A null event or a TargetInstance that is missing or not an object ends silently without
        /// invoking pAction.
        /// </summary>
        private static void InvokeAction<T0>(WmiSession pSession, ManagementBaseObject pInstance, Action<T0> pAction) where T0 : WmiWrapperBase
        {
            if (pInstance == null)
            {
                return;
            }

            using (var targetInstance = pInstance.Properties["TargetInstance"].Value as ManagementBaseObject)
            {
                if (targetInstance == null)
                {
                    return;
                }

                var wrapper = CreateInstanceFromManagementBaseObject<T0>(pSession, targetInstance);

                // The wrapper is built from targetInstance, which the using block disposes right
                // after the callback, so the callback should read what it needs before returning.
                pAction(wrapper);
            }
        }
    }
}
