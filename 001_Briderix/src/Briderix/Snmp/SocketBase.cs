/*
 * A component base that owns an optional Socket and closes it when disposed explicitly. The
 * disposed flag turns repeated Dispose calls into no-ops, and finalizer-path disposal leaves the
 * socket untouched.
 */
using System.Net.Sockets;

namespace Briderix.Snmp
{
	public class SocketBase : ComponentBase
	{
		private bool disposed;

		public Socket Socket
		{
			get;
			internal set;
		}

		internal SocketBase()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }
            if (disposing && this.Socket != null)
            {
                this.Socket.Close();
            }
            base.Dispose(disposing);
            this.disposed = true;
        }
    }
}
