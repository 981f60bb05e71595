/*
 * Shuts down, reboots, powers off, logs off or suspends the machine named by UncHost by calling
 * Win32Shutdown on its Win32_OperatingSystem object over WMI. The chosen ShutdownOperation is cast
 * to an integer and becomes the shutdown flags, with 4 added when Force is set. A WMI error
 * becomes a failed result; other exceptions propagate.
 */
using Cysaren.DataModel;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Management.CIMV2;
using Cysaren.ServerSentinel.Sensors;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Actions
{
	/// <summary>
	/// It is used to shutdown, reboot, power off, log off or suspend the system.
	/// </summary>
	[JoinedSubclass(ExtendsType = typeof(ActionWmi))]
	[Key(Column = "Action_Id")]
	[TypeCategory(Group.ActionCategory.OperatingSystem)]
	[SentinelObject(HelpUrl = "Actions_Shutdown.html")]
	[System.Runtime.Serialization.DataContract]
	public class ShutdownAction : ActionWmi
	{
		ShutdownOperation fShutdownOperation;
		bool fForce;

		public ShutdownAction()
		{
			// A new action defaults to a plain shutdown without force.
			fShutdownOperation = ShutdownOperation.Shutdown;
		}

		[Property]
		[System.Runtime.Serialization.DataMember]
		[System.ComponentModel.TypeConverter(typeof (Cysaren.Data.BooleanToStringConverter))]
		public virtual bool Force
		{
			get { return fForce; }
			set { fForce = value; }
		}

		/// <summary>
		/// Процесс работы: завершение работы, перезагрузка, выключение, выход из системы, перевод в режим ожидания или гибернации.
		/// </summary>
		[Property]
		[System.Runtime.Serialization.DataMember]
		[System.ComponentModel.TypeConverter(typeof (Cysaren.DataModel.Attributes.EnumLocalizationConverter))]
		public virtual ShutdownOperation ShutdownOperation
		{
			get { return fShutdownOperation; }
			set { fShutdownOperation = value; }
		}

		public override ActionResult Execute(Sensor pSensor, Condition pActionCondition)
		{
			Win32_OperatingSystem os = null;
			ActionResult result = base.Execute(pSensor, pActionCondition);

			var operation = this.ShutdownOperation;
			// The enum value is used directly as the Win32Shutdown flag value, so its numbering
			// must match those flags.
			int method = (int)operation;
			// Adds the forced bit; for example, an operation whose value is 2 becomes 6 when
			// forced.
			if (Force)
				method += 4;

			try
			{
				var session = new Cysaren.ServerSentinel.Management.WmiSession(UncHost, Credential);

				// Takes the first operating system instance returned by the session on the target
				// host.
				os = session.Query<Win32_OperatingSystem>().FirstOrDefault();
				os.Win32Shutdown((ShutdownFlags)method);
				result = ActionResult.Successful();
			}
			catch (System.Management.ManagementException ex)
			{
				// Only ManagementException is converted into a failed result.
				result = ActionResult.Failed(ex);
			}

			return result;
		}
	}
}
