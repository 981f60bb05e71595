using System;
using System.ComponentModel;
using System.Net.Sockets;
using System.Windows.Controls;
using System.Windows.Forms;
using Cysaren.Data;
using Jam.ResourceUtils;
using Cysaren.ServerSentinel.Contracts;
using Cysaren.ServerSentinel.Metadata;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Actions
{
	/// <summary>
	/// Defines an <see cref="IAction"/> that sends commands over a TCP/IP connection.
	/// </summary>
	[ServerSentinelAction("ABF54D91-DEAD-481C-BF43-0E7421EB790E", typeof(ActionTCPMetadata))]
	public class ActionTCP : Action
	{
		/// <summary>
		/// Checked by the hostname validator in ActionTCPMetadata, which also rejects an empty
		/// value.
		/// </summary>
		[DisplayName("Host")]
		public string Host { get; set; }

		/// <summary>
		/// Range is checked by the port validator in ActionTCPMetadata, not here.
		/// </summary>
		[DisplayName("Port")]
		public int Port { get; set; }

		#region Commands

		[DisplayName("Commands")]
		public string Commands { get; set; }

		[DisplayName("WaitForInput")]
		public bool WaitForInput { get; set; }

		/// <summary>
		/// Must be zero or more; ActionTCPMetadata rejects negative values with an error.
		/// </summary>
		[DisplayName("Delay")]
		public int Delay { get; set; }
		#endregion

		#region Public Methods
		/// <summary>
		/// This method is called when an event reaches the Action
		/// </summary>
		public override void Execute(ObservableContext Context)
		{
		}
		#endregion
	}

}
