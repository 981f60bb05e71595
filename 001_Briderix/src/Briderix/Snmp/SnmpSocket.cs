using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using System.Threading.Tasks;

namespace Briderix.Snmp
{
	/// <summary>
	/// Implements a SNMP-capable UDP client socket.
	/// </summary>
	public class SnmpSocket : Socket
	{
		/// <summary>
		/// Set only after IPv6Only has been cleared. When true, Send skips the address-family check
		/// and sender matching maps IPv4-mapped addresses back to IPv4.
		/// </summary>
		private bool dualMode;

		/// <summary>
		/// Gets the SNMP entity that is operating this SNMP-capable socket.
		/// </summary>
		public readonly SnmpBase Entity;

		/// <summary>
		/// Non-null while an asynchronous request started by GetResponseAsync is pending; it is the
		/// one-shot response timer.
		/// </summary>
		private Timer _async;

		/// <summary>
		/// Instantiates a new SNMP-capable socket that uses the specified local end-point
		/// and SNMP entity to send and receive SNMP messages and report SNMP events.
		/// </summary>
		[SecuritySafeCritical]
		public SnmpSocket(SnmpBase entity, System.Net.IPEndPoint localEP, bool dualMode)
			: base(localEP.AddressFamily, SocketType.Dgram, ProtocolType.Udp)
		{
            // Major version 6 and later of Windows NT support dual-mode sockets; older versions
            // reject the option.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major < 6 /* vista */) // dual mode availability of win32
				if (dualMode)
					throw new PlatformNotSupportedException("Dual mode sockets are not supported by this version of Windows."); // not supported
			// An IPv4 socket cannot accept IPv6 traffic, so dual mode needs an IPv6 endpoint.
			if (localEP.AddressFamily == AddressFamily.InterNetwork)
				if (dualMode) // v4-only families don't have a dual mode
					throw new ArgumentException("Dual mode requires an IPv6 local endpoint.", "dualMode");

			try {
                // request unrestricted rights to operate any socket
                new SocketPermission(PermissionState.Unrestricted).Assert();
            } catch { } // CF, CF.NET, SL don't support Assert

            Entity = entity;
			// This 1000 ms also bounds every synchronous ReceiveFrom. GetResponse retries and
			// GetResponses both stop on the resulting TimedOut SocketException.
			ReceiveTimeout = 1000; //  socket default to infinite waits, which can't be aborted using Close()
			//  set socket options
			if (dualMode) {
                // IPv6Only can only be changed before Bind. Clearing it lets the IPv6 socket also
                // receive IPv4 traffic as IPv4-mapped addresses.
                SetSocketOption(SocketOptionLevel.IPv6, SocketOptionName.IPv6Only, false); // turn off only IPv6
				this.dualMode = true;
                try {
                    SetSocketOption(SocketOptionLevel.IP, SocketOptionName.PacketInformation, true); // get local address
				} catch { } // ignore errors
			}
			
			// Bind comes after the dual-mode options because IPv6Only cannot be changed once the
			// socket is bound.
			Bind(localEP);

            try {
                // The socket permission assert is undone before the unmanaged-code assert, since
                // only one assert can be active per frame.
                CodeAccessPermission.RevertAssert();
            } catch { } // CF, CF.NET, SL don't support RevertAssert
            try {
                // request unmanaged rights
                new SecurityPermission(SecurityPermissionFlag.UnmanagedCode).Assert();
            } catch { } // CF, CF.NET, SL don't support Assert

            // A nonzero value enables sending to broadcast addresses, which GetResponses relies
            // on.
            SetSocketOption(SocketOptionLevel.Socket,
				SocketOptionName.Broadcast, -1); // allows subnet broadcast
		}

        /// <summary>
        /// Instantiates a new SNMP-capable socket that uses the specified local end-point
        /// and SNMP entity to send and receive SNMP messages and report SNMP events.
        /// </summary>
        [SecuritySafeCritical]
        public SnmpSocket(SnmpBase entity, System.Net.IPEndPoint localEP)
            : this(entity, localEP, false)
        {
        }

        /// <summary>
        /// Instantiates a new SNMP-capable socket that binds to any available IPv4 local endpoint.
        /// </summary>		
        public SnmpSocket(SnmpBase entity)
            : this(entity, new IPEndPoint(IPAddress.Any, 0))
        {
        }

        /// <summary>
        /// Initiates a synchronous SNMP request request.
        /// </summary>
        /// <param name="request">The <see cref="StandardMessage">request message</see> this SNMP-capable socket shall send.</param>
        /// <param name="hostNameOrAddress">The domain name or IP address of the device this SNMP request is meant for.</param>
        /// <returns>Returns the <see cref="StandardMessage">response message</see> this SNMP-capable socket received.</returns>
        public ResponseMessage GetResponse(RequestMessage request, string hostNameOrAddress)
        {
            // 161 is the standard SNMP agent port.
            return GetResponse(request, hostNameOrAddress, 161);
        }

        /// <summary>
        /// Initiates a synchronous SNMP request request.
        /// </summary>
        /// <param name="request">The <see cref="StandardMessage">request message</see> this SNMP-capable socket shall send.</param>
        /// <param name="hostNameOrAddress">The domain name or IP address of the device this SNMP request is meant for.</param>
        /// <param name="port">The port number of the device this SNMP request is meant for.</param>
        /// <returns>Returns the <see cref="StandardMessage">response message</see> this SNMP-capable socket received.</returns>
        public ResponseMessage GetResponse(RequestMessage request, string hostNameOrAddress, int port)
        {
            return GetResponse(request, new IPEndPoint(hostNameOrAddress, AddressFamily, port));
        }

        /// <summary>
        /// Initiates a synchronous SNMP request request.
        /// </summary>
        /// <param name="request">The <see cref="StandardMessage">request message</see> this SNMP-capable socket shall send.</param>
        /// <param name="target">The device this SNMP request is meant for.</param>
        /// <returns>Returns the <see cref="StandardMessage">response message</see> this SNMP-capable socket received.</returns>
        public ResponseMessage GetResponse(RequestMessage request, System.Net.IPEndPoint target)
        {
            return GetResponse(request, target, 0);
        }

        /// <summary>
        /// Initiates a synchronous SNMP request supporting retries for hostile environments.
        /// </summary>
        /// <param name="request">The <see cref="StandardMessage">request message</see> this SNMP-capable socket shall send.</param>
        /// <param name="target">The device this SNMP request is meant for.</param>
        /// <param name="retries">The number of times to retry request if connection times out.</param>
        /// <returns>Returns the <see cref="StandardMessage">response message</see> this SNMP-capable socket received.</returns>
        [SecuritySafeCritical]
        public ResponseMessage GetResponse(RequestMessage request, System.Net.IPEndPoint target, int retries)
        {
            try {
                // request unrestricted rights to operate any socket
                new SocketPermission(PermissionState.Unrestricted).Assert();
            } catch { } // CF, CF.NET, SL don't support Assert

            // Total sends are retries + 1; retries = 2 gives up to three attempts. Only timeouts
            // are retried, and other socket errors are rethrown at once.
            int _left = retries + 1;
			while (_left > 0) {
				_left--;
				Send(request, target);
				try {
					return Receive(request, target);
				} catch (SocketException e) {
					if (e.SocketErrorCode == SocketError.TimedOut && _left > 0)
						continue;
					throw;
				}
			}
			// Reached only when retries is below zero. In that case nothing is sent and null is
			// returned.
			return null;
		}

		/// <summary>
		/// Sends an SNMP request to all devices on the directly-connected network 
		/// and returns the SNMP response messages received after until the <see cref="ReceiveTimeout"/> is exhausted.
		/// </summary>
		/// <param name="request">The request message to broadcast.</param>
		/// <returns>An array of <see cref="ResponseMessage">SNMP responses</see> that were received before <see cref="ReceiveTimeout"/>.</returns>
		/// <remarks>INFORM messages are sent to port 162 while all other requests are sent to port 161. It is advised to set different entity ports for various purposes.</remarks>
		public ResponseMessage[] GetResponses(RequestMessage request)
		{
			return GetResponses(request, new System.Net.IPEndPoint(
				LocalEndPoint.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.Parse("ff02::1") : IPAddress.Broadcast,
				request is InformMessage ? 162 : 161));
		}

		/// <summary>
		/// Sends an SNMP request to all devices on the specified network and returns the SNMP responses 
		/// received after until the <see cref="ReceiveTimeout"/> is exhausted.
		/// </summary>
		/// <param name="request">The request message to broadcast.</param>
		/// <param name="broadcastEP">The broadcast domain to send request message into.</param>
		/// <returns>An array of <see cref="ResponseMessage">SNMP responses</see> that were received before <see cref="ReceiveTimeout"/>.</returns>
		public ResponseMessage[] GetResponses(RequestMessage request, System.Net.IPEndPoint broadcastEP)
		{
			List<ResponseMessage> responses = new List<ResponseMessage>();
			try {
				Send(request, broadcastEP);
				// The loop is left only by an exception. Since ReceiveTimeout applies to each
				// receive, every reply restarts the 1000 ms wait, and collection ends after a
				// quiet interval.
				while (true) {
					try {
						responses.Add(Receive(request, null));
					} catch (DecodingException ex) {
						Entity.Marshal(ex);
					}
				}
			} catch (SocketException ex) {
				// Only a timeout is the normal end of collection; any other socket error is
				// rethrown and the collected replies are lost.
				if (ex.ErrorCode != (int)SocketError.TimedOut)
					throw;
			}
			return responses.ToArray();
		}

		/// <summary>
		/// Initiates an asynchronous SNMP request request.
		/// </summary>
		/// <param name="request">The <see cref="StandardMessage">request message</see> this SNMP-capable socket shall send.</param>
		/// <param name="target">The device this SNMP request is meant for.</param>
		/// <param name="timeout">The number of milliseconds to wait for a response message before timing out and calling the callback with a <see cref="SocketException"/>.</param>
		/// <param name="retries">The number of times to retry request if connection times out.</param>
		/// <param name="callback">The function to call when a response message is received or a timeout occurse.</param>
		/// <param name="state">An optional user object to be passed onto the callback.</param>
		[SecuritySafeCritical]
		public void GetResponseAsync(RequestMessage request, System.Net.IPEndPoint target, int timeout, int retries, ResponseReceived callback, object state)
		{
            try {
                // request unrestricted rights to operate any socket
                new SocketPermission(PermissionState.Unrestricted).Assert();
            } catch { } // CF, CF.NET, SL don't support Assert

            // _async is cleared again by StopTimeoutTimer, so this only refuses a call while an
            // earlier asynchronous request on this socket is still pending.
            if (_async != null) // each task must be processed using a separate SnmpSocket instance
				throw new InvalidOperationException("GetResponseAsync() has already been invoked on " +
					"this SnmpSocket. Create a new SnmpSocket if parallel tasks are desired.");
			Send(request, target);

			SocketAsyncEventArgs _responseEvent = new SocketAsyncEventArgs();
			_responseEvent.SetBuffer(new byte[65536], 0, 65536);
			_responseEvent.UserToken = new object[6] { request, target, timeout, retries, callback, state };
			// ReceiveFromAsync requires RemoteEndPoint to be set to an endpoint of the socket's
			// address family. Port 0 is only a placeholder that is overwritten with the sender.
			_responseEvent.RemoteEndPoint = new System.Net.IPEndPoint(((System.Net.IPEndPoint)LocalEndPoint).Address, 0);

			_responseEvent.Completed += ReceiveCompleted;
			// The timer is created before the receive is started because ReceiveFromAsync may
			// complete synchronously and call StopTimeoutTimer straight away.
			_async = new Timer(ResponseTimeout, _responseEvent, timeout, Timeout.Infinite);

			// handle a receive that completed synchronously
			if(!ReceiveFromAsync(_responseEvent))
				ReceiveCompleted(this, _responseEvent);
		}

		/// <summary>
		/// Guards _async and the shared UserToken between the timer callback and ReceiveCompleted.
		/// </summary>
		private readonly object _lock = new object();
		[SecuritySafeCritical]
		private void ResponseTimeout(object state)
		{
            try {
                // request unrestricted rights to operate any socket
                new SocketPermission(PermissionState.Unrestricted).Assert();
            } catch { } // CF, CF.NET, SL don't support Assert

            // The timer callback and ReceiveCompleted run on different threads. The shared lock
            // keeps a retry send or abort from overlapping with response handling.
            lock (_lock) {
				// StopTimeoutTimer sets _async to null under the same lock, so a timer tick that
				// arrives after the response has been handled does nothing.
				if (_async == null) // early timeout
					return;

				var e = state as SocketAsyncEventArgs;
				var data = e.UserToken as object[];
				var _request = data[0] as RequestMessage;
				var _target = data[1] as System.Net.IPEndPoint;
				var timeout = (int)data[2];
				var retries = (int)data[3];
				// The remaining retry count lives in the shared UserToken array. With retries = 2
				// the ticks resend, resend, then abort.
				data[3] = retries - 1;

				if (retries > 0) { // retry
					Send(_request, _target);
					// The timer is one-shot (period Infinite), so each retry has to re-arm it for
					// another full timeout.
					_async.Change(timeout, Timeout.Infinite);
				}
				else { // abort
						   // determine what endpoint the system will response to during this time
					System.Net.IPEndPoint replyEP;
					if (((System.Net.IPEndPoint)LocalEndPoint).Address.GetHashCode() == IPAddress.Any.GetHashCode())
						replyEP = new System.Net.IPEndPoint(IPAddress.Loopback, ((System.Net.IPEndPoint)LocalEndPoint).Port);
					else if (((System.Net.IPEndPoint)LocalEndPoint).Address.GetHashCode() == IPAddress.IPv6Any.GetHashCode())
						replyEP = new System.Net.IPEndPoint(IPAddress.IPv6Loopback, ((System.Net.IPEndPoint)LocalEndPoint).Port);
					else
						replyEP = LocalEndPoint as System.Net.IPEndPoint;
					// issue and immediate send for 0 data, the receipt callback will abort the receive process due to its await timeout
					SendTo(new byte[0], replyEP);
				}
			}
		}

		private bool SenderMatches(System.Net.IPEndPoint target, System.Net.IPEndPoint sender)
		{
			// dual mode sockets report IPv4 senders as IPv4-mapped IPv6 addresses; they are mapped back before matching
			if (dualMode && target.AddressFamily == AddressFamily.InterNetwork) {
				IPAddress _senderAddress = sender.Address;
				if (_senderAddress.IsIPv4MappedToIPv6)
					_senderAddress = _senderAddress.MapToIPv4();
				return sender.Port == target.Port && _senderAddress.Equals(target.Address);
			}
			return target.GetHashCode() == sender.GetHashCode();
		}

		private void StopTimeoutTimer()
		{
			if (_async != null) {
				_async.Dispose();
				_async = null;
			}
		}

		[SecuritySafeCritical]
		private void ReceiveCompleted(object sender, SocketAsyncEventArgs asyncEvent)
		{
            try {
                // request unrestricted rights to operate any socket
                new SocketPermission(PermissionState.Unrestricted).Assert();
            } catch { } // CF, CF.NET, SL don't support Assert

            lock (_lock) {
				var data = asyncEvent.UserToken as object[];
				var _request = data[0] as RequestMessage;
				var _target = data[1] as System.Net.IPEndPoint;
				var _callback = data[4] as ResponseReceived;
				var _state = data[5];

				try {
					// skip errors unless socket has been terminated
					if ((SocketError)asyncEvent.SocketError != SocketError.Success || asyncEvent.BytesTransferred == 0) {
						StopTimeoutTimer();
						// invoke the event handler
						_callback(_request, null, (SocketError)asyncEvent.SocketError == SocketError.Success ? new SocketException((int)SocketError.TimedOut) : new SocketException((int)asyncEvent.SocketError), _state);
						asyncEvent.Dispose();
						return;
					}

					// decode an SNMP message from the data received
					ResponseMessage _response = MessageBase.Create(new Segment(asyncEvent.Buffer, 0, asyncEvent.BytesTransferred), asyncEvent.RemoteEndPoint as System.Net.IPEndPoint, _request.Security, Entity) as ResponseMessage;
					_response.Destination = LocalEndPoint as System.Net.IPEndPoint;
					_response.DeliveryStatus = DeliveryStatus.Received;
					Entity.RaiseMessageReceivedEvent(_response);
					// validate the incoming reply
					if (!SenderMatches(_target, asyncEvent.RemoteEndPoint as System.Net.IPEndPoint) || // valid sender
						(_request.Version == SnmpVersion.Three ? (_request.Security.Id != _response.Security.Id) : (_request.Id != _response.Id))) { // valid ID
						// If the receive completes synchronously the handler is re-entered
						// directly. C# lock is re-entrant on the same thread, so the nested call
						// does not deadlock. The timer keeps running and is not restarted for
						// ignored packets.
						if (!ReceiveFromAsync(asyncEvent)) // wait for the next packet
							ReceiveCompleted(this, asyncEvent);
					}
					else if ((_response is ReportMessage) && HandleReportMessage(_response as ReportMessage, _request, asyncEvent.RemoteEndPoint as System.Net.IPEndPoint)) { // reset timer
						if (!ReceiveFromAsync(asyncEvent))
							ReceiveCompleted(this, asyncEvent);
					}
					else {
						StopTimeoutTimer();
						// kill the async-receive command
						asyncEvent.Dispose();
						// invoke the event handler
						_callback(_request, _response, null, _state);
					}
				} catch (Exception ex) { // unexpected exception
					StopTimeoutTimer();
					// kill the async-receive command
					asyncEvent.Dispose();
					// bubble any exceptions
					_callback(_request, null, ex, _state);
				}
			}
		}

		private void _callback_v1(RequestMessage request, ResponseMessage response, Exception error, object token)
		{
			// The callback state is always the TaskCompletionSource created by
			// GetResponseTaskAsync. TrySet is used so that a second completion is ignored instead
			// of throwing.
			var tcs = token as TaskCompletionSource<ResponseMessage>;
			if (response != null) {
				tcs.TrySetResult(response);
			}
			else {
				tcs.TrySetException(error);
			}
		}

		/// <summary>
		/// Initiates an asynchronous SNMP request request.
		/// </summary>
		/// <param name="request">The <see cref="StandardMessage">request message</see> this SNMP-capable socket shall send.</param>
		/// <param name="target">The device this SNMP request is meant for.</param>
		/// <param name="timeout">The number of milliseconds to wait for a response message before timing out and throwing a <see cref="SocketException"/>.</param>
		/// <param name="retries">The number of times to retry request if connection times out.</param>
		/// <returns>A task instance that will eventually provide the <see cref="ResponseMessage"/> received by this SNMP-capable socket</returns>
		public Task<ResponseMessage> GetResponseTaskAsync(RequestMessage request, System.Net.IPEndPoint target, int timeout, int retries)
		{
			var tcs = new TaskCompletionSource<ResponseMessage>();
			GetResponseAsync(request, target, timeout, retries, new ResponseReceived(_callback_v1), tcs);
			return tcs.Task;
		}

		/// <summary>
		/// Blocks until a response SNMP message is successfully received by this SNMP-capable socket.
		/// </summary>
		/// <param name="request">The <see cref="StandardMessage">request message</see> this SNMP-capable socket is waiting on.</param>
		/// <param name="remoteEP">The device that sent the response <see cref="StandardMessage"/> to this agent or <c>null</c> to accept any device.</param>
		/// <returns>Returns the <see cref="StandardMessage">response message</see> this SNMP-capable socket received.</returns>
		[SecuritySafeCritical]
		public ResponseMessage Receive(RequestMessage request, System.Net.IPEndPoint remoteEP)
		{
            try {
                // request unrestricted rights to operate any socket
                new SocketPermission(PermissionState.Unrestricted).Assert();
            } catch { } // CF, CF.NET, SL don't support Assert

            if (request == null)
				throw new ArgumentNullException("request");

			const int bufferSize = 65536;
			byte[] bytesReceived = new byte[bufferSize];
			// ReceiveFrom needs an endpoint of the socket's family to fill in; port 0 is replaced
			// with the actual sender.
			EndPoint senderEP = new System.Net.IPEndPoint(((System.Net.IPEndPoint)LocalEndPoint).Address, 0);

			ResponseMessage response;
			while (true) {
				// receive raw SNMP data
				int length = ReceiveFrom(bytesReceived, ref senderEP);
				response = MessageBase.Create(new Segment(bytesReceived, 0, length), senderEP as System.Net.IPEndPoint, request.Security, Entity) as ResponseMessage;
				response.Origin = senderEP as System.Net.IPEndPoint;
				response.Destination = LocalEndPoint as System.Net.IPEndPoint;
				response.DeliveryStatus = DeliveryStatus.Received;
				// The event is raised for every decoded packet, including those skipped below for
				// a wrong sender or ID.
				Entity.RaiseMessageReceivedEvent(response);

				if (remoteEP != null) {
					// dual mode sockets report IPv4 senders as IPv4-mapped IPv6 addresses; they are mapped back before matching
					if (dualMode && remoteEP.AddressFamily == AddressFamily.InterNetwork) {
						System.Net.IPEndPoint _origin = (System.Net.IPEndPoint)senderEP;
						IPAddress _originAddress = _origin.Address;
						if (_originAddress.IsIPv4MappedToIPv6)
							_originAddress = _originAddress.MapToIPv4();
						if (_origin.Port != remoteEP.Port || !_originAddress.Equals(remoteEP.Address))
							continue;
					} else if (remoteEP.GetHashCode() != senderEP.GetHashCode()) // ignore everyone else
						continue;
				}

				// SNMPv3 replies are matched on the security-layer ID, while v1 and v2 replies are
				// matched on the request ID. Non-matching packets are dropped and the wait
				// continues.
				if (request.Version == SnmpVersion.Three) {
					if (request.Security.Id != response.Security.Id) continue;
					break;
				} else {
					if (request.Id == response.Id) break;
					// otherwise it wasn't what we were waiting for; keep going and try again.
				}
			}

			// helper for reports
			if ((response is ReportMessage) && HandleReportMessage(response as ReportMessage, request, senderEP as System.Net.IPEndPoint))
				return Receive(request, remoteEP); // recursion if report triggered resend

			return response;
		}

		// does this report require a new request?
		private bool EnginesDiffer(User newUser, Security reqSecurity)
		{
			// True when there is no user or when any password or protocol differs from the
			// request's user.
			return
				newUser == null || (
					newUser.AuthenticationPassword != reqSecurity.User.AuthenticationPassword ||
					newUser.PrivacyPassword != reqSecurity.User.PrivacyPassword ||
					newUser.AuthenticationProtocol != reqSecurity.User.AuthenticationProtocol ||
					newUser.PrivacyProtocol != reqSecurity.User.PrivacyProtocol
				);
		}

		/// <summary>
		/// Sends a request message to the specified target.
		/// </summary>
		/// <param name="request">A <see cref="StandardMessage">standard SNMP message</see> representing the request to send.</param>
		/// <param name="remoteEP">The device this SNMP request is meant for.</param>
		[SecuritySafeCritical]
		public void Send(RequestMessage request, System.Net.IPEndPoint remoteEP)
		{
            try {
                // request unrestricted rights to operate any socket
                new SocketPermission(PermissionState.Unrestricted).Assert();
            } catch { } // CF, CF.NET, SL don't support Assert


            // A mismatched family is accepted only on a dual-mode socket.
            if (LocalEndPoint.AddressFamily != remoteEP.AddressFamily && !dualMode)
				throw new ArgumentException("Address family of destination does not match address family of socket.", "remoteEP", new SocketException(10014) /* EFAULT */ );

			request.Origin = LocalEndPoint as System.Net.IPEndPoint;
			request.Destination = remoteEP;
			request.DeliveryStatus = DeliveryStatus.Sent;
			
			if (request.Version == SnmpVersion.Three) {
				// search the cache for existing engines for this directed cast
				request.Security.EngineTime = request.Security.EngineBoots = 0;
				Engine e; 
                if (Entity.Security.EngineCache.TryGetValue(remoteEP, out e))
                {
                    // update the request with the details of the target agent
                    if (request.Security.EngineId.Length == 0 || MibCompiler.ByteArrayComparer.AreEqual(e.Id, request.Security.EngineId))
                    {
                        request.Security.EngineId = e.Id;
                        request.Security.EngineTime = e.Time;
                        request.Security.EngineBoots = e.Boots;
                    }
                }
			}

            SocketAsyncEventArgs sendEvent = new SocketAsyncEventArgs();
			// encode the packet
			byte[] send = request.Encode();
			// send the packet
			sendEvent.SetBuffer(send, 0, send.Length);
			sendEvent.RemoteEndPoint = remoteEP;
			// listen for the send event to complete
            sendEvent.Completed += SendCompleted;
            // When SendToAsync returns false the send finished synchronously and Completed will
            // not fire, so the arguments are disposed and checked here. Otherwise SendCompleted
            // disposes them.
            if (!SendToAsync(sendEvent))
            {
                SocketError asyncSend = sendEvent.SocketError;
                sendEvent.Dispose();
                if(asyncSend != SocketError.Success)
                    throw new SocketException((int) asyncSend);
            }
            // The outgoing request is also reported through the entity's message event once it has
            // been handed to the socket.
            Entity.RaiseMessageReceivedEvent(request);
		}

		private void SendCompleted(object o, SocketAsyncEventArgs e)
		{
            e.Dispose();
		}

		/// <summary>
		/// Traverses a SNMP node and its children to obtain all variables in the tree.
		/// </summary>
		/// <param name="rootOid">The SNMP node to traverse the children beneath.</param>
		/// <param name="agentNameOrAddress">The domain name or IP address of the device this SNMP walk is meant for.</param>
		/// <returns>A <see cref="VariableList"/> collection for the children below <paramref name="rootOid"/>.</returns>
		public VariableList Walk(string rootOid, string agentNameOrAddress)
		{
			return Walk(rootOid, SnmpVersion.One, "public", null, new IPEndPoint(agentNameOrAddress, AddressFamily, 161), 0);
		}

		/// <summary>
		/// Traverses a SNMP node and its children to obtain all variables in the tree.
		/// </summary>
		/// <param name="rootOid">The SNMP node to traverse the children beneath.</param>
		/// <param name="version">The version of the SNMP protocol to use when transmitting requests.</param>
		/// <param name="community">The credentials to use when authenticating the request, if SNMPv1 or v2 are used.</param>
		/// <param name="security">The security object to use when authenticating and encrypting requests, if SNMPv3 is used.</param>
		/// <param name="agentEP">The device to traverse the SNMP tree of.</param>
		/// <param name="retries">The number of times to retry requests if connection times out.</param>
		/// <returns>A <see cref="VariableList"/> collection for the children below <paramref name="rootOid"/>.</returns>
		public VariableList Walk(string rootOid, SnmpVersion version, string community, Security security, System.Net.IPEndPoint agentEP, int retries)
		{
			VariableList _variables = new VariableList();
			GetNextMessage _nextMessage = new GetNextMessage();

			// setup credentials on the first request only
			if (version == SnmpVersion.One || version == SnmpVersion.Two) {
				if (string.IsNullOrEmpty(community))
					community = "public";
				_nextMessage.Community = community;
			}
			else if (version == SnmpVersion.Three && security == null) {
				throw new ArgumentException("Security must be set for version 3 requests.", "security");
			}
			_nextMessage.Security = security;

			_nextMessage.Version = version;

			// build the GetNextRequest message to run the SNMP query with
			_nextMessage.Variables.Add(new Variable(rootOid));

			ResponseMessage _response = GetResponse(_nextMessage, agentEP, retries);

			// The walk stops on an error status, on an OID that no longer starts with the root
			// string, or on EndOfMibView.
			while (_response.ErrorStatus == 0 &&
				_response.Variables[0].Id.StartsWith(rootOid) &&
				!(_response.Variables[0].Value is SimpleType.EndOfMibView)) {

				_variables.Add(_response.Variables[0].Id, _response.Variables[0]);

				// Each step is a new GetNextMessage and so gets a new request ID. Credentials and
				// version are carried over from the last response.
				_nextMessage = new GetNextMessage();
				_nextMessage.Community = _response.Community;
				_nextMessage.Version = _response.Version;
				_nextMessage.Security = _response.Security;
				_nextMessage.Variables.Add(new Variable(_response.Variables[0].Id));

				_response = GetResponse(_nextMessage, agentEP, retries);
			}

			return _variables;
		}

		/// <summary>
		/// Rapidly traverses a SNMP node and its children using GetBulk to obtain all variables in the tree.
		/// </summary>
		/// <param name="rootOid">The SNMP node to traverse the children beneath.</param>
		/// <param name="version">The version of the SNMP protocol to use when transmitting requests.</param>
		/// <param name="community">The credentials to use when authenticating the request, if SNMPv1 or v2 are used.</param>
		/// <param name="security">The security object to use when authenticating and encrypting requests, if SNMPv3 is used.</param>
		/// <param name="agentEP">The device to traverse the SNMP tree of.</param>
		/// <param name="retries">The number of times to retry requests if connection times out.</param>
		/// <param name="maxRepetitions">The maximum number of successors to obtain with each request.</param>
		/// <returns>A <see cref="VariableList"/> collection for the children below <paramref name="rootOid"/>.</returns>
		public VariableList Walk(string rootOid, SnmpVersion version, string community, Security security, System.Net.IPEndPoint agentEP, int retries, int maxRepetitions)
		{
			VariableList _variables = new VariableList();

			if (version == SnmpVersion.One)
				throw new ArgumentException("This method uses GetBulk requests which require version 2 or higher.", "version");

			if (version == SnmpVersion.Three && security == null)
				throw new ArgumentException("Security must be set for version 3 requests.", "security");

			bool EOV = false;
			string lastOid = rootOid;
			ResponseMessage _response = new ResponseMessage();
			do {
				// Each GetBulk call gets retries + 1 attempts. Bulk itself sends with no retries,
				// so the retrying happens here.
				int _left = retries + 1;
				while (_left > 0) {
					try {
						_response = Bulk(agentEP, lastOid, community, maxRepetitions, version, security);
						break;
					} catch (SocketException e) {
						_left--;
						// 10060 is the Winsock timed-out code, the same value as
						// SocketError.TimedOut.
						if (e.ErrorCode != 10060 || _left == 0)
							throw;
					}
				}

				Variable current = null;
				for (int i = 0; i < _response.Variables.Count; ++i) {
					current = _response.Variables[i];
					if (_response.ErrorStatus == 0 && current.Id.StartsWith(rootOid) && !(current.Value is SimpleType.EndOfMibView)) {
						_variables.Add(current.Id, current);
						continue;
					}
					// error or broke out of bounds; stop
					EOV = true;
				}

				// The next GetBulk starts from the last variable in the response, whether or not
				// it was kept.
				lastOid = current.Id;
			} while (!EOV);

			return _variables;
		}

		/// <summary>
		/// Maps an SNMP subtree to a two-dimensional array.
		/// </summary>
		public Variable[,] GetTable(string tableOid, string agentNameOrAddress)
		{
			return GetTable(tableOid, SnmpVersion.One, "public", null, new IPEndPoint(agentNameOrAddress, AddressFamily, 161), 0);
		}

		/// <summary>
		/// Maps an SNMP subtree to a two-dimensional array.
		/// </summary>
		public Variable[,] GetTable(string tableOid, SnmpVersion version, string community, Security security, System.Net.IPEndPoint agentEP, int retries)
		{
			return TableifyWalk(Walk(tableOid, version, community, security, agentEP, retries), tableOid);
		}

		/// <summary>
		/// Maps an SNMP subtree to a two-dimensional array.
		/// </summary>
		public Variable[,] GetTable(string tableOid, SnmpVersion version, string community, Security security, System.Net.IPEndPoint agentEP, int retries, int maxRepetitions)
		{
			return TableifyWalk(Walk(tableOid, version, community, security, agentEP, retries, maxRepetitions), tableOid);
		}

		private ResponseMessage Bulk(System.Net.IPEndPoint agentEP, string rootNode, string community, int maxRepetitions, SnmpVersion version, Security security)
		{
			GetBulkMessage _nextMessage = new GetBulkMessage();
			// With no non-repeaters every requested variable is repeated up to maxRepetitions
			// times.
			_nextMessage.NonRepeaters = 0;
			_nextMessage.Repetitions = maxRepetitions;
			_nextMessage.Community = community;
			_nextMessage.Version = version;
			_nextMessage.Security = security;

			// build the GetNextRequest message to run the SNMP query with
			_nextMessage.Variables.Add(new Variable(rootNode));

			ResponseMessage _response = GetResponse(_nextMessage, agentEP);
			return _response;
		}

		private Variable[,] TableifyWalk(VariableList variables, string root)
		{
			ArrayList _columns = new ArrayList();
			ArrayList _rows = new ArrayList();

			// Table entries live under root + ".1."; everything after that prefix is
			// "<column>.<index>".
			string lookup = root + ".1.";

			// find row and column definitions
			foreach (Variable variable in variables.Values)
			{
				// The text after the first dot is the index suffix, which becomes the first array
				// dimension. For root 1.3.6.1.2.1.2.2 and variable 1.3.6.1.2.1.2.2.1.2.3 the rest
				// is "2.3", so this yields "3".
				string _valueOid = variable.Id.Substring(lookup.Length);
				_valueOid = _valueOid.Substring(_valueOid.IndexOf(".") + 1);
				if (!_columns.Contains(_valueOid))
					_columns.Add(_valueOid);

				string _rowOid = variable.Id.Substring(lookup.Length);
				// The text before the first dot, "2" in the example, is the column number and
				// becomes the second array dimension.
				string _row = _rowOid.Substring(0, _rowOid.IndexOf('.'));
				if (!_rows.Contains(_row))
					_rows.Add(_row);
			}

			// write values in two-dimensional format
			Variable[,] _oids = new Variable[_columns.Count, _rows.Count];
			foreach (Variable variable in variables.Values) {
				string oid = variable.Id.Substring(lookup.Length);
				oid = oid.Substring(oid.IndexOf(".") + 1);
				int column = _columns.IndexOf(oid);

				string rowOid = variable.Id.Substring(lookup.Length);
				string row = rowOid.Substring(0, rowOid.IndexOf('.'));
				int iRow = _rows.IndexOf(row);

				_oids[column, iRow] = variable;
			}

			return _oids;
		}

		internal bool HandleReportMessage(ReportMessage report, RequestMessage request, System.Net.IPEndPoint remoteEP)
		{
			switch (report.Type) {
				case ReportType.UnknownEngineId:
					// The report names the engine ID that was already sent, so resending cannot
					// help. Returning false hands the report to the caller as the result.
					if (MibCompiler.ByteArrayComparer.AreEqual(report.Security.EngineId, request.Security.EngineId))
						return false;

					// set the engine properties
					request.Security.EngineId = report.Security.EngineId;
					request.Security.EngineTime = report.Security.EngineTime;
					request.Security.EngineBoots = report.Security.EngineBoots;

					// The same request and ID are resent, so the caller's wait for a matching
					// reply still applies.
					Send(request, remoteEP);
					return true;
				case ReportType.NotInTimeWindow:
					// set the engine properties
					request.Security.EngineTime = report.Security.EngineTime;
					request.Security.EngineBoots = report.Security.EngineBoots;

					Send(request, remoteEP);
					return true;
				default:
					// DecryptionFailed and other reports can't be recovered
					break;
			}

			return false;
		}
	}


	/// <summary>
	/// Represents an SNMP request message.
	/// </summary>
	[Serializable]
	public class RequestMessage : StandardMessage
	{
		/// <summary>
		/// Shared by all requests; each parameterless construction takes the next value.
		/// </summary>
		internal static int NextRequestId = 1;

		internal RequestMessage()
		{
			// The request ID and the security-layer ID always start equal, so v1/v2 and v3 replies
			// can both be matched against this request.
			Security.Id = this.Id = NextRequestId++;
		}

		internal RequestMessage(int id)
		{
			Security.Id = this.Id = id;
		}
	}

	/// <summary>
	/// Represents an SNMPv2 or v3 message that checks the value of a specific object.
	/// </summary>
	[Serializable]
	public class GetMessage : RequestMessage
	{
        /// <summary>
        /// Instantiates a new <see cref="GetMessage"/> using a new request-id.
        /// </summary>
        public GetMessage() : base() {}

		internal GetMessage(int id)
			: base(id) { }

		internal override TagByte TagByte
		{
			get { return TagByte.Get; }
		}
	}

	/// <summary>
	/// Represents an SNMPv2 or v3 message that iterates over an entity and its successors.
	/// </summary>
	[Serializable]
	public class GetNextMessage : RequestMessage
	{
        /// <summary>
        /// Instantiates a new <see cref="GetNextMessage"/> using a new request-id.
        /// </summary>
        public GetNextMessage() : base() { }

		internal GetNextMessage(int id)
			: base(id) { }

		internal override TagByte TagByte
		{
			get { return TagByte.GetNext; }
		}
	}
}
