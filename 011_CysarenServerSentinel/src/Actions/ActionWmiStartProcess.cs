/*
 * Starts a program on the host named by UncHost by creating a process through WMI, with the
 * command line built from the CommandLine macro template. Execute expands the template against the
 * sensor, its data, the condition and this action, then opens a WMI session with the stored
 * credential and calls Win32_Process.Create. Only access-denied and missing-directory errors
 * become a failed result; any other exception propagates to the caller.
 */
using System;
using Cysaren.DataModel;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Management.CIMV2;
using Cysaren.ServerSentinel.Sensors;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Actions
{
	/// <summary>
	/// Отвечает за запуск программ, используя WMI.
	/// </summary>
	[Obsolete("Use ActionExec instead.")]
	[JoinedSubclass(ExtendsType = typeof(ActionWmi))]
	[Key(Column = "WmiAction_Id")]
	[TypeCategory(ActionCategory.OperatingSystem)]
	[SentinelObject(Hide = true, HelpUrl = "execute_wmi.html")]
	[SentinelSince(Version = "1.6.0.7")]
	public class ActionWmiStartProcess : ActionWmi
	{
		string fCommandLine;

		/// <summary>
		/// Оболочка для исполняемого файла и его параметров с макросами.
		/// </summary>
		[Property(Length = 255)]
		public virtual string CommandLine
		{
			get { return fCommandLine; }
			// Truncated to 255 characters so the value fits the 255-length mapped column.
			set { fCommandLine = value.Truncate(255); }
		}

		public override string ExecuteDescription
		{
			// Shows the raw, unexpanded command line together with the target host.
			get { return Cysaren.ServerSentinel.Properties.Resources.ActionWmiStartProcess_ExecuteDescription.FormatString(fCommandLine, UncHost); }
		}

		[System.ComponentModel.Browsable(false)]
		public override string ManagementPath
		{
			// Passes straight through to the base; it is overridden only so the Browsable(false)
			// attribute hides it from property grids.
			get { return base.ManagementPath; }
			set { base.ManagementPath = value; }
		}

		public override ActionResult Execute(Sensor pSensor, Condition pActionCondition)
		{
			ActionResult result = base.Execute(pSensor, pActionCondition);

			// Macros are expanded on every run, so the same action gives a different command line
			// for each sensor and condition.
			String _commandLine = TemplateEngineWrapper.AccessibleEvents( CommandLine, pSensor, pSensor.SensorData, pActionCondition, this );

			try
			{
				var session = new Cysaren.ServerSentinel.Management.WmiSession(UncHost, Credential);

				// The two null arguments leave the working directory and startup settings to
				// Win32_Process.Create.
				Win32_Process.Create(session, _commandLine, null, null);
			}
			catch (UnauthorizedAccessException e)
			{
				return ActionResult.Failed(e);
			}
			catch (System.IO.DirectoryNotFoundException e)
			{
				return ActionResult.Failed(e);
			}

			// Success means only that the create call returned; the started program's exit status
			// is not checked.
			return ActionResult.Successful();
		}

	}
}
