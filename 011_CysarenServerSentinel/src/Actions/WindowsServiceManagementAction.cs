/*
 * Starts, stops, pauses, resumes or restarts a Windows service on the host named by UncHost
 * through WMI. Execute finds the service by name, runs the requested operation and blocks in
 * WaitForState until the service reports the matching state, failing after about 15 seconds. When
 * HandleDependencies is set, Stop and Restart first stop every running dependent service through
 * ListAffectedServices; Restart then starts those same dependents again with StartWin32Services
 * once the main service is running. Access-denied, invalid-operation and timeout errors become a
 * failed result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Management;
using KeyAttribute = NHibernate.Mapping.Attributes.KeyAttribute;
using Cysaren.ServerSentinel.Management.CIMV2;
using Cysaren.ServerSentinel.Sensors;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Actions
{
	///<Summary>
	///"Manage Windows service" action allows you to start, stop, pause and resume service on the specified host computer.
	///</Summary>
	[JoinedSubclass(ExtendsType = typeof(ActionWmi), Table = "ActionWmiManageService")]
	[Key(Column = "WmiAction_Id")]
	[TypeCategory(ActionCategory.OperatingSystem)]
	[SentinelObject(HelpUrl = "Actions_WindowsServiceManagement.html")]
	[SentinelSince(Version = "1.6.0.7")]
	[System.Runtime.Serialization.DataContract]
	public class WindowsServiceManagementAction : ActionWmi
	{
		/// <summary>
		/// Decides whether dependent services are stopped first and, on restart, started again
		/// afterwards.
		/// </summary>
		bool fHandleDependencies;
		string fServiceName;
		ServiceOperation fTypeOfOperation;

		public override string ExecuteDescription
		{
			// Describes the run with the operation and the service name.
			get { return WindowsServiceManagementActionResources.String_ExecuteDescription.FormatString(TypeOfOperation, fServiceName); }
		}

		[Property]
		[System.Runtime.Serialization.DataMember]
		[System.ComponentModel.TypeConverter(typeof (Cysaren.Data.BooleanToStringConverter))]
		public virtual bool HandleDependencies
		{
			get { return fHandleDependencies; }
			set { fHandleDependencies = value; }
		}

		/// <summary>
		/// Hidden from property grids; the value itself is just the base one.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public override string ManagementPath
		{
			get { return base.ManagementPath; }
			set { base.ManagementPath = value; }
		}

		[Property(Length = 255)]
		[System.Runtime.Serialization.DataMember]
		public virtual string ServiceName
		{
			get { return fServiceName; }
			set { fServiceName = value; }
		}

		/// <summary>
		/// Stored through OperationTypeType, and shown with localized enum names.
		/// </summary>
		[Property(TypeType = typeof(OperationTypeType))]
		[System.Runtime.Serialization.DataMember]
		[SentinelProperty(TranslationContainer = typeof(WindowsServiceManagementAction))]
		[System.ComponentModel.TypeConverter(typeof(EnumLocalizationConverter))]
		public virtual ServiceOperation TypeOfOperation
		{
			get { return fTypeOfOperation; }
			set { fTypeOfOperation = value; }
		}

		public override ActionResult Execute(Sensor pSensor, Condition pCondition)
		{
			ActionResult result;
			base.Execute(pSensor, pCondition);

			try
			{
				// Starts as an empty list so the restart step below does nothing when no
				// dependents were collected.
				IEnumerable<Win32_Service> listDependentServices = new List<Win32_Service>();
				WmiSession session = new WmiSession(UncHost, Credential);

				Win32_Service service = null;

				// Looks up by exact service name; if no service matches, a failed result is
				// returned without any operation.
				service = (from x in session.Query<Win32_Service>() where x.Name == fServiceName select x).FirstOrDefault();

				if (service == null)
				{
					return ActionResult.Failed(WindowsServiceManagementActionResources.Error_ServiceDoesNotExist.FormatString(fServiceName));
				}

                if (fHandleDependencies)
                {
                    if (fTypeOfOperation == ServiceOperation.Stop || fTypeOfOperation == ServiceOperation.Restart)
                    {
                        // This call also stops the running dependents, so they are already down
                        // before the main service is stopped or restarted.
                        listDependentServices = ListAffectedServices(session, service);
                    }
                }

                switch (fTypeOfOperation)
                {
                    case ServiceOperation.Pause:
                        service.PauseService();
                        WaitForState(session, service, ServiceState.Paused);
                        break;
                    case ServiceOperation.Restart:
                    {
                        
                        // A restart is a full stop, a wait for Stopped, then a start and a wait
                        // for Running; the second step starts only once the service has stopped.
                        service.StopService();

                            WaitForState(session, service, ServiceState.Stopped);
                        service.StartService();
                        WaitForState(session, service, ServiceState.Running);
                            break;
                    }
                    case ServiceOperation.Resume:
                        service.ResumeService();
                        WaitForState(session, service, ServiceState.Running);
                            break;
                    case ServiceOperation.Start:
                        service.StartService();
                        WaitForState(session, service, ServiceState.Running);
                            break;
                    case ServiceOperation.Stop:
                        service.StopService();
                        WaitForState(session, service, ServiceState.Stopped);
                            break;
                    default:
                        // An undefined enum value lands here, and the InvalidOperationException
                        // handler below turns it into a failed result.
                        throw new InvalidOperationException(); //Should never occur
                }

                if (fHandleDependencies)
                {
                    // Dependents are started again only after a restart; after a plain Stop they
                    // stay stopped.
                    if (fTypeOfOperation == ServiceOperation.Restart)
                    {
                        StartWin32Services(session, listDependentServices);
                    }
                }

				result = ActionResult.Successful();
			}
			catch (UnauthorizedAccessException ex)
			{
				result = ActionResult.Failed(ex);
			}
			catch (InvalidOperationException ex)
			{
				result = ActionResult.Failed(ex);
			}
			catch (System.TimeoutException ex)
			{
				result = ActionResult.Failed(ex);
			}
			return result;
		}

		///<summary>
		///Gets the services that depend on the service.
		///</summary>
		static IEnumerable<Win32_Service> ListAffectedServices(WmiSession session, Win32_Service service)
		{
			List<Win32_Service> list = new List<Win32_Service>();
			// Follows Win32_DependentService links where the given service is the Antecedent,
			// which yields the services that depend on it.
			foreach (Win32_Service dependentService in session
			                                           	.AssociatorsOf<Win32_Service>(service)
			                                           	.WithAssocClass<Win32_DependentService>()
			                                           	.WithRole("Antecedent")
			                                           	.WithResultClass<Win32_Service>()
			                                           	.ToList())
			{
				var svc = dependentService;
				// Services that are not running are skipped, so they are neither stopped here nor
				// started on restart.
				if (!(svc.State == ServiceState.Running))
					continue;

				svc.StopService();
				// Each service is recorded after its stop request, and the code waits for it to
				// stop before moving to the next one.
				list.Add(svc);
				WaitForState(session, dependentService, ServiceState.Stopped);
			}
			return list;
		}

		/// <summary>
		/// Resume all services that have an antecedent relation to the service.
		/// </summary>
		static void StartWin32Services(WmiSession session, IEnumerable<Win32_Service> services)
		{
			// Services are started in the same order they were stopped, each one waiting for
			// Running before the next.
			foreach (var svc in services)
			{
				svc.StartService();
				// wait for the requested service to reach the expected state
				WaitForState(session, svc, ServiceState.Running);
			}
		}

		/// <summary>
		/// Waits until service is in desired state.
		/// </summary>
		/// <exception cref="System.TimeoutException">The desired state is not reached after the defined number of attempts (60)</exception>
		static void WaitForState(WmiSession session, Win32_Service service, ServiceState desiredState)
		{
			// Polls at most 60 times with a 250 ms pause, so the wait ends after roughly 15
			// seconds.
			int counter = 0;
			while (counter < 60)
			{
				// The state is read again by service name on every attempt rather than taken from
				// the object that was passed in.
				var searchQuery = session.Query<Win32_Service>().Select(x => (object)x.State).Where(x => x.Name == service.Name).FirstOrDefault().State;
				if (searchQuery == desiredState)
					break;
				counter = counter + 1;
				System.Threading.Thread.Sleep(250);
			}
			// The counter reaches 60 only when no attempt saw the desired state; a match on the
			// last attempt leaves it at 59.
			if (counter == 60)
			{
				throw new System.TimeoutException("Timeout while waiting for service to change state.");
			}
		}
	}
}
