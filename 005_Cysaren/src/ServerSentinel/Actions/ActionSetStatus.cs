/*
 * Defines an action that carries a target SensorStatus, stored in a short backing field and
 * converted back to the enum on each read.
 */
using System.ComponentModel;
using Cysaren.Data;
using Cysaren.DataModel.Sensors;
using Jam.ResourceUtils;
using Cysaren.ServerSentinel.Contracts;
using Cysaren.ServerSentinel.Metadata;
using NHibernate;

namespace Cysaren.ServerSentinel.Actions
{
	/// <summary>
	/// Change the status of a Monitor or server
	/// </summary>
	[ServerSentinelAction("BD76D242-C0E8-4BFC-B700-5D2004B7BBC0", typeof(ActionSetStatusMetadata))]
	public class ActionSetStatus : Action
	{
		private short _StatusToSet;
		[DisplayName("StatusToSet")]
		public SensorStatus StatusToSet
		{
			get
			{
				return (SensorStatus)_StatusToSet;
			}
			set
			{
				// The value is cast to short before SetField compares and stores it under the name
				// "StatusToSet".
				SetField(ref _StatusToSet, (short)value, "StatusToSet");
			}
		}

		public override void Execute(ObservableContext Context)
		{
			// The session is disposed when the using block exits.
			using (ISession session = Machine.Repository.OpenSession())
			{
			}
		}
	}
}
