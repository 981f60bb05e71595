/*
 * Exports all credentials, actions, groups, devices and sensors into one XML configuration, and
 * imports such a document back into the repositories taken from the WatchConfig. Import
 * deserializes the stream, first upgrading older exports through XSL resources and library
 * updaters. It logs entries that came back untyped, then splits each kind into new and known items
 * by Guid. Items are added or merged in dependency order, with stored Guids resolved to live
 * objects along the way. Last, whatever the repositories hold that the import lacks is deleted,
 * dependents first.
 */
using Cysaren.DataModel.Utils;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Libraries;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Properties;
using Cysaren.ServerSentinel.Sensors;
using NHibernate;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.Xsl;

namespace Cysaren.ServerSentinel
{
	using Action = ServerSentinel.Actions.Action;

	public class ConfigurationSerializer
	{
		private readonly IActionRepository actions;
		private readonly ICredentialRepository credentials;
		private readonly IGroupRepository groups;
		private readonly IHardwareDeviceRepository devices;
		private readonly ISensorRepository sensors;
		private readonly ISessionFactory sessionFactory;
		/// <summary>
		/// PerformUpdates runs library updaters for each entry here that is greater than the
		/// exported version, in list order. An export at 4.0 gets the 4.1 and 4.2 steps, and one at
		/// 4.1 gets only the 4.2 step.
		/// </summary>
		private readonly IList<Version> updateVersions = new List<Version> { new Version(4, 1), new Version(4, 2) };

		private static readonly ILog log = LogManager.GetLogger(typeof(ConfigurationSerializer));

		public ConfigurationSerializer(DataModel.Service.WatchConfig pWatchConfig)
		{
			this.actions = pWatchConfig.ActionRepository;
			this.groups = pWatchConfig.GroupRepository;
			this.credentials = pWatchConfig.CredentialRepository;
			this.sensors = pWatchConfig.SensorRepository;
			this.devices = pWatchConfig.HardwareDeviceRepository;
			this.sessionFactory = pWatchConfig.SessionFactory;
		}

		public void Export(string pFilePath)
		{
			try
			{
				// FileMode.Create truncates an existing file, and the using disposes the file
				// stream even if the inner Export fails.
				using (var vFileStream = new FileStream(pFilePath, FileMode.Create, FileAccess.Write,
					FileShare.Read)) Export(vFileStream);
			}
			catch (Exception vException)
			{
				// The path is logged and the original exception is rethrown unchanged.
				log.Error(string.Format(CultureInfo.InvariantCulture, pg.ihs(885), pFilePath), vException);
				throw;
			}
		}

		public void Export(Stream pStream, bool pCloseUnderlyingStream = true)
		{
			var vConfiguration = new XmlConfiguration();
			vConfiguration.Credentials.AddRange(credentials);
			vConfiguration.Actions.AddRange(actions);
			vConfiguration.Groups.AddRange(groups);
			vConfiguration.Devices.AddRange(devices);
			// Sensors are loaded through a fresh SensorRepository on the session factory rather
			// than the injected one. Paused sensors are switched to Activated on these loaded
			// objects, so the file lists them as activated.
			using (var sensorRepository = new SensorRepository(sessionFactory))
			{
				sensorRepository.Initialize();
				sensorRepository
					.Where(pSensor => pSensor.State == SensorState.Paused)
					.ForEach(pSensor => pSensor.State = SensorState.Activated);
				vConfiguration.Sensors.AddRange(sensorRepository);
			}
			try
			{
				vConfiguration.Serialize(pStream, pCloseUnderlyingStream);
			}
			catch (Exception vException)
			{
				log.Error(pg.ihs(830), vException);
				throw;
			}
		}

		public void Import(string pFilePath)
		{
			try
			{
				using (var vFileStream = new FileStream(pFilePath, FileMode.Open, FileAccess.Read,
					FileShare.Read)) Import(vFileStream);
			}
			catch (Exception vException)
			{
				log.Error(string.Format(CultureInfo.InvariantCulture, pg.ihs(742), pFilePath), vException);
				throw;
			}
		}

		public void Import(Stream pStream, bool pCloseUnderlyingStream = true)
		{
			var vConfiguration = Deserialize(pStream, pCloseUnderlyingStream);
			// Entries the XML serializer could not map to a known type come back as XmlNode
			// arrays. They are only logged here, and the OfType filters below drop them.
			var vConfigurationAnonymousValues = new List<XmlNode[]>();
			vConfigurationAnonymousValues.AddRange(vConfiguration.Actions.OfType<XmlNode[]>());
			vConfigurationAnonymousValues.AddRange(vConfiguration.Credentials.OfType<XmlNode[]>());
			vConfigurationAnonymousValues.AddRange(vConfiguration.Devices.OfType<XmlNode[]>());
			vConfigurationAnonymousValues.AddRange(vConfiguration.Groups.OfType<XmlNode[]>());
			vConfigurationAnonymousValues.AddRange(vConfiguration.Sensors.OfType<XmlNode[]>());
			foreach (var vAnonymousItem in vConfigurationAnonymousValues)
			{
				// The first node is treated as an attribute: its value is logged as the namespace
				// and its owner element as the whole unknown entry.
				var vNamespace = vAnonymousItem[0].Value;
				var vNode = ((XmlAttribute)vAnonymousItem[0]).OwnerElement;
				var vLinqElement = XElement.Parse(vNode.OuterXml);
				log.WarnFormat(pg.ihs(685),
					vNode.Name, vNamespace,
					vLinqElement);
			}
			var vActions = vConfiguration.Actions
				.OfType<Action>()
				.ToList();
			var vCredentials = vConfiguration.Credentials
				.OfType<CredentialBase>()
				.ToList();
			var vDevices = vConfiguration.Devices
				.OfType<IDevice>()
				.ToList();
			var vGroups = vConfiguration.Groups
				.OfType<SensorGroup>()
				.ToList();
			var vSensors = vConfiguration.Sensors
				.OfType<Sensor>()
				.ToList();
			// Each kind is split with the repository's Contains into new items, which get added,
			// and known items, which get merged into the stored entity with the same Guid.
			var vNewActions = BatchExcept(actions, vActions);
			var vKnownActions = BatchContains(actions, vActions);
			var vNewCredentials = BatchExcept(credentials, vCredentials);
			var vKnownCredentials = BatchContains(credentials, vCredentials);
			var vNewDevices = BatchExcept(devices, vDevices);
			var vKnownDevices = BatchContains(devices, vDevices);
			var vNewGroups = BatchExcept(groups, vGroups);
			var vKnownGroups = BatchContains(groups, vGroups);
			var vNewSensors = BatchExcept(sensors, vSensors);
			var vKnownSensors = BatchContains(sensors, vSensors);
			// The order matters: credentials are stored before devices, actions and sensors are
			// linked to them. Devices come before actions and sensors, actions before sensor
			// rules, and groups before sensors.
			BatchAdd(credentials, vNewCredentials);
			BatchUpdate(credentials, vKnownCredentials);
			BatchAssociate(credentials, vDevices);
			BatchReplicate(devices, vNewDevices);
			BatchUpdate(devices, vKnownDevices);
			BatchAssociate(credentials, vActions);
			BatchAssociate(devices, vActions);
			BatchAdd(actions, vNewActions);
			BatchUpdate(actions, vKnownActions);
			BatchMerge(groups, vGroups);
			// New groups and sensors are added in the order given by OrderHierarchical.
			BatchAdd(groups, vNewGroups.OrderHierarchical());
			BatchUpdate(groups, vKnownGroups);
			BatchMerge(groups, vSensors);
			BatchAssociate(credentials, vSensors);
			BatchAssociate(devices, vSensors);
			BatchMerge(sensors, vSensors);
			BatchMerge(actions, vSensors);
			BatchAdd(sensors, vNewSensors.OrderHierarchical());
			BatchUpdate(sensors, vKnownSensors);
			// Deletions run only after every add and update. Sensors and groups go in descending
			// hierarchical order, then actions, devices and credentials, the reverse of creation
			// order.
			BatchObsolete(sensors, vSensors).OrderHierarchicalDescending().ForEach(DeleteSensor);
			BatchObsolete(groups, vGroups).OrderHierarchicalDescending().ForEach(DeleteGroup);
			BatchObsolete(actions, vActions).ForEach(DeleteAction);
			BatchObsolete(devices, vDevices).ForEach(DeleteDevice);
			BatchObsolete(credentials, vCredentials).ForEach(DeleteCredential);
		}

		private XmlConfiguration Deserialize(Stream pStream, bool pCloseUnderlyingStream)
		{
			try
			{
				var vConfiguration = XmlConfiguration.Deserialize(pStream, false);
				// A missing version counts as 4.0, and any version below the running application's
				// is upgraded. For example, a 4.1 file under a 4.2 application skips the 4.1
				// transform and runs only the 4.2 library step.
				if (vConfiguration.Version == null || vConfiguration.Version < ApplicationSettings.ApplicationVersion)
				{
					// The first pass passed false so the stream stays open. Rewinding it requires
					// a seekable stream.
					pStream.Position = 0;
					vConfiguration = PerformUpdates(pStream, pCloseUnderlyingStream,
						vConfiguration.Version ?? new Version(4, 0));
				}
				return vConfiguration;
			}
			catch (Exception vException)
			{
				log.Error(pg.ihs(610), vException);
				throw;
			}
			finally
			{
				// When requested, the caller's stream is closed even if parsing or an update
				// fails.
				if (pCloseUnderlyingStream)
					pStream.Close();
			}
		}

		private static IEnumerable<T> BatchExcept<T>(IRepository<T> pRepository, IEnumerable<T> pOperationalData)
			where T : IGuid
		{
			// BatchExcept and BatchContains split the same imported list into two complementary
			// parts.
			return pOperationalData.Where(pData => !pRepository.Contains(pData)).ToList();
		}

		private static IEnumerable<T> BatchObsolete<T>(IRepository<T> pRepository, IEnumerable<T> pOperationalData)
			where T : IGuid
		{
			// Yields stored items whose Guid matches no imported item; these are the ones Import
			// deletes.
			return pRepository.ExceptBy(pOperationalData, pData => pData.Guid, null).ToList();
		}

		private static IEnumerable<T> BatchContains<T>(IRepository<T> pRepository, IEnumerable<T> pOperationalData)
			where T : IGuid
		{
			return pOperationalData.Where(pRepository.Contains).ToList();
		}

		private static void BatchAdd<T>(IRepository<T> pRepository, IEnumerable<T> pOperationalData)
			where T : IGuid
		{
			pOperationalData.ForEach(pRepository.Add);
		}

		private static void BatchReplicate<T>(IHardwareDeviceRepository pRepository, IEnumerable<T> pOperationalData)
			where T : IGuid, IDevice
		{
			// A device with a nonzero Version has the private _version field of DeviceBase set to
			// 1 through reflection before Replicate; a zero version is left as is. Each device
			// must derive from DeviceBase for SetValue to accept it.
			pOperationalData.ForEach(delegate (T pDevice)
			{
				var vVersion = pDevice.Version;
				if (vVersion != 0)
				{
					typeof(DeviceBase)
						.GetField("_version", BindingFlags.NonPublic | BindingFlags.Instance)
						.SetValue(pDevice, 1);
				}
				pRepository.Replicate(pDevice);
			});
		}

		private static void BatchUpdate<T>(IRepository<T> pRepository, IEnumerable<T> pOperationalData)
			where T : IGuid
		{
			foreach (var vData in pOperationalData)
			{
				// The items come from BatchContains, so an entity with this Guid is already
				// stored. Both the imported item and the stored entity are handed to Merge.
				var vEntity = pRepository[vData.Guid];
				pRepository.Merge(vData, vEntity);
			}
		}

		private static void BatchAssociate(ICredentialRepository pRepository, IEnumerable<object> pOperationalData)
		{
			foreach (var vData in pOperationalData)
			{
				// IHasCredential is generic, so it is detected by reflection, and CredentialGuid
				// and Credential are read and written by property name. A null Guid leaves the
				// credential untouched.
				if (vData.GetType().ImplementsInterface(typeof(IHasCredential<>)))
				{
					var vCredentialGuidProperty = vData.GetType().GetProperty("CredentialGuid");
					var vCredentialProperty = vData.GetType().GetProperty("Credential");
					var vCredentialGuid = (Guid?)vCredentialGuidProperty.GetValue(vData);
					if (vCredentialGuid != null)
					{
						var vCredential = pRepository[vCredentialGuid.Value];
						vCredentialProperty.SetValue(vData, vCredential);
					}
				}
				// An item implementing ISecondCredential has its credential resolved again through
				// that interface, with the result cast to Credential.
				if (!(vData is ISecondCredential)) continue;
				var vISecondCredential = (ISecondCredential)vData;
				if (vISecondCredential.CredentialGuid == null) continue;
				vISecondCredential.Credential = (Credential)pRepository[vISecondCredential.CredentialGuid.Value];
			}
		}

		private static void BatchAssociate(IHardwareDeviceRepository pRepository, IEnumerable<object> pOperationalData)
		{
			foreach (var vData in pOperationalData)
			{
				// The device link works like the credential link: DeviceGuid is read by reflection
				// and resolved through the device repository, and a null Guid is skipped.
				if (!vData.GetType().ImplementsInterface(typeof(IHasDevice<>))) continue;
				var vDeviceGuidProperty = vData.GetType().GetProperty("DeviceGuid");
				var vDeviceProperty = vData.GetType().GetProperty("Device");
				var vDeviceGuid = (Guid?)vDeviceGuidProperty.GetValue(vData);
				if (vDeviceGuid == null) continue;
				var vDevice = pRepository[vDeviceGuid.Value];
				vDeviceProperty.SetValue(vData, vDevice);
			}
		}

		private void BatchMerge(IGroupRepository pRepository, IList<SensorGroup> pOperationalData)
		{
			// A parent is looked up first among stored groups, then among the imported ones. If
			// neither has it, a warning is logged and the group goes under the root group, which
			// must be stored.
			var vImportedGroups = pRepository.ToDictionary(pGroup => pGroup.Guid, pGroup => pGroup);
			var vOperationalGroups = pOperationalData.ToDictionary(pGroup => pGroup.Guid, pGroup => pGroup);
			foreach (var vOperationalGroup in pOperationalData)
			{
				if (vOperationalGroup.ParentGroupGuid == null) continue;
				var vParentGroup = vImportedGroups.GetOrDefault(vOperationalGroup.ParentGroupGuid.Value)
					?? vOperationalGroups.GetOrDefault(vOperationalGroup.ParentGroupGuid.Value);
				if (vParentGroup == null)
				{
					log.WarnFormat(pg.ihs(566), vOperationalGroup.Name);
					vParentGroup = vImportedGroups[SensorGroup.RootGuid];
				}
				vOperationalGroup.ParentGroup = vParentGroup;
			}
		}

		private void BatchMerge(IActionRepository pRepository, IEnumerable<Sensor> pOperationalData)
		{
			// This runs after the imported actions are added, so the lookup finds them too. A Guid
			// with no action is logged with the sensor name and skipped.
			var vActions = pRepository.ToDictionary(pAction => pAction.Guid, pAction => pAction);
			foreach (var vSensor in pOperationalData)
				foreach (var vRule in vSensor.Rules)
					foreach (var vActionGuid in vRule.AssociatedActionGuids.ToList())
					{
						var vAction = vActions.GetOrDefault(vActionGuid);
						if (vAction != null)
							vRule.AssociatedActions.Add(vAction);
						else
							log.WarnFormat(pg.ihs(390), vSensor.Name);
					}
		}

		private void BatchMerge(ISensorRepository pRepository, IList<Sensor> pOperationalData)
		{
			var vImportedSensors = pRepository.ToDictionary(pSensor => pSensor.Guid, pSensor => pSensor);
			var vOperationalSensors = pOperationalData.ToDictionary(pSensor => pSensor.Guid, pSensor => pSensor);
			foreach (var vOperationalSensor in pOperationalData)
			{
				// Dependencies look in stored sensors, then imported ones. Unlike group parents
				// there is no fallback: an unresolved dependency is logged and set to null.
				if (vOperationalSensor.DependsOnSensorGuid == null) continue;
				var vDependingSensor = vImportedSensors.GetOrDefault(vOperationalSensor.DependsOnSensorGuid.Value)
					?? vOperationalSensors.GetOrDefault(vOperationalSensor.DependsOnSensorGuid.Value);
				if (vDependingSensor == null)
				{
					log.WarnFormat(pg.ihs(331), vOperationalSensor.Name);
				}
				vOperationalSensor.DependsOnSensor = vDependingSensor;
			}
		}

		private static void BatchMerge(IGroupRepository pRepository, IEnumerable<Sensor> pOperationalData)
		{
			// Only stored groups are searched. Import calls this after adding the new groups, so
			// those are found. A missing parent falls back to the root group.
			var vGroups = pRepository.ToDictionary(pGroup => pGroup.Guid, pGroup => pGroup);
			foreach (var vSensor in pOperationalData)
			{
				if (vSensor.ParentGroupGuid == null) continue;
				var vParentGroup = vGroups.GetOrDefault(vSensor.ParentGroupGuid.Value);
				if (vParentGroup == null)
				{
					log.WarnFormat(pg.ihs(377), vSensor.Name);
					vParentGroup = vGroups[SensorGroup.RootGuid];
				}
				vSensor.ParentGroup = vParentGroup;
			}
		}

		private XmlConfiguration PerformUpdates(Stream pStream, bool pCloseUnderlyingStream, Version pExportedVersion)
		{
			var vStream = pStream;
			// Each library's non-null updater is collected, and the core updater is appended so it
			// runs after them.
			var vLibraryUpdaters = LibraryManager.Instance.Libraries
				.Select(pLibrary => pLibrary.XmlConfigurationUpdater)
				.Where(pUpdater => pUpdater != null)
				.ToList();
			vLibraryUpdaters.Add(new CoreXmlConfigurationUpdater());
			if (pExportedVersion == null)
			{
				vStream = PerformUpdate(vStream, Properties.Resources.ise);
			}
			// Exports older than 4.1 first pass through an embedded XSL resource before any
			// library updater runs.
			if (pExportedVersion < new Version(4, 1))
			{
				vStream = PerformUpdate(vStream, Properties.Resources.isf);
			}
			foreach (var vVersion in updateVersions)
			{
				// The version is copied to a local for the lambda. Each updater receives the
				// stream produced by the one before it.
				var vCurrentVersion = vVersion;
				if (pExportedVersion < vCurrentVersion)
					vLibraryUpdaters.ForEach(pUpdater =>
						vStream = pUpdater.PerformUpdates(vStream, vCurrentVersion));
			}
			// This final read closes the stream as the caller requested.
			return XmlConfiguration.Deserialize(vStream, pCloseUnderlyingStream);
		}

		private static Stream PerformUpdate(Stream pStream, byte[] pUpdater)
		{
			// The XSL stylesheet is loaded from the embedded bytes, and the whole input is
			// transformed into a new UTF-8 memory stream. That stream is rewound for the next
			// reader, or disposed if the transform throws.
			var vXslTransformation = new XslCompiledTransform();
			using (var vUpdaterStream = new MemoryStream(pUpdater))
				using (var vUpdaterReader = XmlReader.Create(vUpdaterStream))
					vXslTransformation.Load(vUpdaterReader);
			var vResult = new MemoryStream();
			try
			{
				using (var vWriter = XmlWriter.Create(vResult, new XmlWriterSettings { Encoding = Encoding.UTF8 }))
				using (var vReader = XmlReader.Create(pStream))
					vXslTransformation.Transform(vReader, vWriter);

				vResult.Position = 0;
				return vResult;
			}
			catch
			{
				vResult.Dispose();
				throw;
			}
		}

		private void DeleteSensor(Sensor pSensor)
		{
			// The callback returns true for every check, so dependents are accepted without any
			// prompt.
			sensors.Delete(pSensor, (pTarget, pDependents) => true);
		}

		private void DeleteGroup(SensorGroup pGroup)
		{
			// Each obsolete group is deleted with DeleteGroupOperation.MoveContent, and every
			// check is answered with true.
			groups.Delete(pGroup, pTarget => DeleteGroupOperation.MoveContent,
				(pDeletionTarget, pEvaluatedGroups) => true);
		}

		private void DeleteAction(Action pAction)
		{
			actions.Delete(pAction);
		}

		private void DeleteDevice(IDevice pDevice)
		{
			devices.Delete(pDevice);
		}

		private void DeleteCredential(CredentialBase pCredential)
		{
			credentials.Delete(pCredential);
		}
	}
}
