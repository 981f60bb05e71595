using System;
using System.Runtime.Serialization;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Group;
using Cysaren.DataModel;
using Cysaren.ServerSentinel.Management;
using KeyAttribute = NHibernate.Mapping.Attributes.KeyAttribute;
using Cysaren.ServerSentinel.Management.DEFAULT;
using Cysaren.ServerSentinel.Sensors;
using Jam.Diagnostics.Logging;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Actions
{
	/// <summary>
	/// Creates a system restore point on a host through WMI (SystemRestore.CreateRestorePoint in root\default).
	/// The name may hold template-engine variables, which are filled in from the sensor and condition.
	/// </summary>
	[JoinedSubclass(ExtendsType = typeof(ActionWmi))]
	[Key(Column = "WmiAction_Id")]
	[TypeCategory(ActionCategory.OperatingSystem)]
	[SentinelObject(HelpUrl = "Actions_CreateRestorePoint.html")]
	[DataContract]
	public class ActionCreateRestorePoint : ActionWmi
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof(ActionCreateRestorePoint));

		/// <summary>
		/// WMI's answer when system protection is turned off on the system drive (ERROR_SERVICE_DISABLED).
		/// </summary>
		private const uint ErrorServiceDisabled = 1058;

		private string restorePointName = ActionCreateRestorePointResources.Default_Description;

		public ActionCreateRestorePoint()
		{
			ManagementPath = @"root\default";
		}

		/// <summary>
		/// The description of the restore point, shown in the restore point selection.
		/// </summary>
		[Property(Length = 255)]
		[DataMember]
		public virtual string RestorePointName
		{
			get { return restorePointName; }
			set { restorePointName = value.Truncate(255); }
		}

		/// <summary>
		/// Gets the description of this action, that will be executed.
		/// </summary>
		public override string ExecuteDescription
		{
			get { return ActionCreateRestorePointResources.String_ExecuteDescription.Replace("{RestorePointName}", RestorePointName); }
		}

		/// <summary>
		/// Creates the restore point on <see cref="ActionWmi.UncHost"/>.
		/// </summary>
		public override ActionResult Execute(Sensor pSensor, Condition pCondition)
		{
			base.Execute(pSensor, pCondition);

			// The name is expanded against the sensor and condition at execution time.
			string lName = TemplateEngineWrapper.AccessibleEvents(RestorePointName, pSensor, pSensor == null ? null : pSensor.SensorData, pCondition, this);

			try
			{
				var lSession = new WmiSession(UncHost, Credential);
				SystemRestore.CreateRestorePoint(lSession, lName, EventType.BeginSystemChange, RestorePointType.ModifySettings);
				return ActionResult.Successful();
			}
			catch (PlatformNotSupportedException ex)
			{
				Log.Error("Restore points are not supported on this host.", ex);
				return ActionResult.Failed(ActionCreateRestorePointResources.Error_NotSupported);
			}
			catch (System.Management.ManagementException ex)
			{
				Log.Error("Could not create the restore point.", ex);
				// System Restore is not there on server editions of Windows: the class is not found.
				if (ex.ErrorCode == System.Management.ManagementStatus.InvalidClass || ex.ErrorCode == System.Management.ManagementStatus.NotFound)
					return ActionResult.Failed(ActionCreateRestorePointResources.Error_NotSupported);
				return ActionResult.Failed(ex);
			}
			catch (Exception ex) when (ex.HResult == unchecked((int)(0x80070000 | ErrorServiceDisabled)))
			{
				Log.Error("System protection is disabled.", ex);
				return ActionResult.Failed(ActionCreateRestorePointResources.Error_SystemProtectionDisabled);
			}
		}
	}
}
