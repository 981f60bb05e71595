/*
 * Builds and caches an inventory of storage objects (controllers, LUNs, drives, disks and volumes)
 * read through a disk service, and maps saved observables back to live objects. One lazily loaded
 * service is shared by all lookups, and hardware and software provider lists are each loaded once,
 * on first use. Refresh walks hardware providers into the controller, LUN and drive dictionaries,
 * while PopulateByType walks software providers into the disk and volume dictionaries.
 * ResolveObject looks an observable up by its Guid and, when that fails, refreshes and finds a new
 * Guid by name or description through ResolveGuid.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.VDS;


internal class StorageInventory {

	#region Constructors

	internal StorageInventory(string computerName) {
		ComputerName = computerName;
	}

	#endregion Constructors

	#region Fields

	/// <summary>
	/// Set only while RefreshOnce runs, so a nested RefreshOnce on this instance returns without
	/// refreshing.
	/// </summary>
	private bool refreshing;
	private string computerName_;
	/// <summary>
	/// Cached service; stays null until Service loads one that reports ready.
	/// </summary>
	private IDiskDescriptor virtualDiskService;
	/// <summary>
	/// Hardware provider cache, filled by LoadProviders when first read through
	/// VDSHardwareProviders.
	/// </summary>
	readonly private List<DiskCollection> lunplex_List = new List<DiskCollection>();
	readonly private Dictionary<string, VDSSensor_Observable> lunplexDictionary = new Dictionary<string, VDSSensor_Observable>();
	readonly private Dictionary<string, VDSSensor_Observable> lunDictionary = new Dictionary<string, VDSSensor_Observable>();
	readonly private Dictionary<string, VDSSensor_Observable> LunplexesDictionary = new Dictionary<string, VDSSensor_Observable>();
	readonly private Dictionary<string, VDSSensor_Observable> driveDictionary = new Dictionary<string, VDSSensor_Observable>();
	/// <summary>
	/// Software provider cache, filled by LoadVolumeHardwareProviders when first read through
	/// VolumeHardWareProviders.
	/// </summary>
	readonly private List<DiskQuery> volume_List = new List<DiskQuery>();
	readonly private Dictionary<string, VDSSensor_Observable> volumeDictionary = new Dictionary<string, VDSSensor_Observable>();
	readonly private Dictionary<string, VDSSensor_Observable> disksDictionary = new Dictionary<string, VDSSensor_Observable>();

	#endregion Fields

	#region Properties

	#region Public

	#region Objects

	/// <summary>
	/// Returns the live dictionary itself, so callers see later refreshes and any changes they make
	/// affect the inventory.
	/// </summary>
	public Dictionary<string, VDSSensor_Observable> Controllers {
		get {
			return lunplexDictionary;
		}
	}
	public Dictionary<string, VDSSensor_Observable> Luns {
		 get {
			 return lunDictionary;
		 }
	}
	public Dictionary<string, VDSSensor_Observable> LunPlexes {
		get {
			return LunplexesDictionary;
		}
	}
	public Dictionary<string, VDSSensor_Observable> Drives {
		 get {
			 return driveDictionary;
		 }
	}

	#endregion Objects

	#endregion Public

	#region Private

	#region Objects

	private List<DiskCollection> VDSHardwareProviders {
		get {
			// Loads only while the list is empty, so if no providers were found, every later read
			// tries again.
			if (!(lunplex_List.Count > 0))
				try {
					LoadProviders();
				} catch (COMException e) {
					log.Debug("Could not get Hardware Providers: " + e.Message);
					// Rethrown after logging, so the caller still sees the COM failure.
					throw;
				}
			return lunplex_List;
		}
	}

	private string ComputerName {
		get {
			return computerName_;
		}
		set {
			computerName_ = value;
		}
	}

	/// <summary>
	/// Loads the service on first read and caches it; a service that is not ready is discarded and
	/// null is returned, so the next read retries from scratch.
	/// </summary>
	internal IDiskDescriptor Service {
		get {

			if (virtualDiskService == null) {
				
				log.Debug("Loading service");

				IStringLookup loader = new ServiceLoader() as IStringLookup;
				if (loader == null)
					throw new VDSException("Could not get loader");

				// An empty name or "localhost" (any case) passes null to LoadService; any other
				// name is passed through as given.
				if (string.IsNullOrEmpty(ComputerName) || ComputerName.Equals("localhost", StringComparison.CurrentCultureIgnoreCase)) {
					loader.LoadService(null, out virtualDiskService);
				} else
					loader.LoadService(ComputerName, out virtualDiskService);
				// Any non-zero readiness result counts as not ready here, and callers treat a null
				// Service as nothing to enumerate.
				if (virtualDiskService.IsServiceReady() != 0) {
					virtualDiskService = null;
					return null;
				}

				virtualDiskService.WaitForServiceReady();

				log.Debug("Got Service");
			}
			return virtualDiskService;
		}
	}


	#endregion Objects

	#endregion Private

	#endregion Properties

	#region Methods

	#region Private

	/// <summary>
	/// Adds one LUN observable per partition of the disk, then resolves each of its Guids as a
	/// drive through the service.
	/// </summary>
	private void EnumerateAsLun(Disk2 disk) {
		foreach (Volume2 item in disk.GetPartitions()) {
			PackInfo info = item.GetInfo();
			VDSSensor_Observable ObsLun = new VDSSensor_Observable();
			ObsLun.Guid = info.id;
			ObsLun.Type = Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType.Lun;
			ObsLun.AdditionalInformation = info.description;
			ObsLun.FriendlyName = info.name;
			foreach (Guid packGuid in item.GetGuids()) {
				// A COMException for one Guid is swallowed, so the remaining Guids and the LUN
				// itself are still processed.
				try {
					object eo;
					Service.GetObject(packGuid, Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType.Drive, out eo);
					Enclosure enclosure = new Enclosure(eo as IVdsControllerProvider);
					DriveProperties Drive = enclosure.GetInfo();

					VDSSensor_Observable ObsDrive = new VDSSensor_Observable();
					ObsDrive.FriendlyName = Drive.name;
					ObsDrive.Guid = Drive.id;
					ObsDrive.AdditionalInformation = Drive.path;
					ObsDrive.Type = Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType.Drive;
					ObsDrive.ParentObservable = ObsLun;
				} catch (COMException ) {
				}
			}

			// LUNs are keyed by description. A later LUN with the same description replaces the earlier one.
			Luns[ObsLun.AdditionalInformation] = ObsLun;
		}
	}

	/// <summary>
	/// Adds one Controller observable per unit that the disk reports.
	/// </summary>
	private void EnumerateAsController(Disk2 disk) {
		foreach (Partition item in disk.GetUnits()) {
			PackProperties Controller = item.GetInfo();
			VDSSensor_Observable ObsLunplex = new VDSSensor_Observable();
			ObsLunplex.Guid = Controller.id;
			ObsLunplex.Type = Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType.Controller;
			ObsLunplex.AdditionalInformation = Controller.description;
			ObsLunplex.FriendlyName = Controller.name;

			// Controllers are keyed by name, and the latest controller seen with a given name is
			// kept.
			lunplexDictionary[Controller.name] = ObsLunplex;
		}
	}

	/// <summary>
	/// Drives are keyed by path, so a later drive with the same path replaces the earlier one.
	/// </summary>
	private void EnumerateAsDrives(Disk2 disk) {
		foreach (Enclosure item in disk.GetEnclosures()) {
			VDSSensor_Observable ObsLunplex = new VDSSensor_Observable();
			DriveProperties Drive = item.GetInfo();
			ObsLunplex.Guid = Drive.id;
			ObsLunplex.Type = Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType.Drive;
			ObsLunplex.AdditionalInformation = Drive.path;
			ObsLunplex.FriendlyName = Drive.name;
			driveDictionary[ObsLunplex.AdditionalInformation] = ObsLunplex;
		}
	}

	#endregion Private

	#region Public

	/// <summary>
	/// Nothing is added to or removed from the dictionaries other than by this method and
	/// PopulateByType. Entries therefore persist across refreshes. On a duplicate key Volumes keep
	/// the first item seen, and the others keep the latest.
	/// </summary>
	public void Refresh(Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType objectType) {
		// With no ready service nothing is enumerated and existing entries are left as they are.
		if (Service == null) return;
		foreach (DiskCollection hardwareProvider in VDSHardwareProviders) {
			foreach (Disk2 disk in hardwareProvider.GetDisks()) {
				switch (objectType) {
					case Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType.Controller:
						EnumerateAsController(disk);
						break;
					case Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType.Lun:
						EnumerateAsLun(disk);
						break;
					case Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType.Drive:
						EnumerateAsDrives(disk);
						break;
					// Unknown and other unlisted types fill controllers and LUNs only, not drives.
					default:
						EnumerateAsController(disk);
						EnumerateAsLun(disk);
						break;
				}
			}
		}
	}

	/// <summary>
	/// Collects disks, then controllers, then LUNs into a new list; drives, LUN plexes and volumes
	/// are not included.
	/// </summary>
	public IList<VDSSensor_Observable> GetAllObservables() {
		IList<VDSSensor_Observable> AllItems = new List<VDSSensor_Observable>();
		foreach (VDSSensor_Observable diskObservable in Disks.Values) {
			AllItems.Add(diskObservable);
		}

		foreach (VDSSensor_Observable controllerObservable in Controllers.Values) {
			AllItems.Add(controllerObservable);
		}
		foreach (VDSSensor_Observable lunObservable in Luns.Values) {
			AllItems.Add(lunObservable);
		}
		return AllItems;

	}

	#endregion Public
	
	#region HardwareSensors

	/// <summary>
	/// Appends to lunplex_List rather than replacing it, so it is reached only through
	/// VDSHardwareProviders when the list is empty.
	/// </summary>
	private void LoadProviders() {
		if (Service == null) return;

		IVdsEnumerator kvpHardwareProviders;
		Service.QueryProviders(DiagnosticFlags.Hardware, out kvpHardwareProviders);
		log.Debug("Got Hardware Providers");

		if (kvpHardwareProviders == null) {
			log.Debug("Could not find any Hardware Provider");
			return;
		}
		
		object vkHardwareProvider;
		uint kvUlFetchedHardwareProvider;
		// Fetches one provider per Next call until the fetched count is zero; items that are not
		// IVdsSubSystem are skipped.
		while (true) {
			kvpHardwareProviders.Next(1, out vkHardwareProvider, out kvUlFetchedHardwareProvider);
			if (kvUlFetchedHardwareProvider == 0) break;
			IVdsSubSystem hardwareProvider = vkHardwareProvider as IVdsSubSystem;
			if (hardwareProvider == null) continue;
			// Each subsystem is reset before it is wrapped and stored.
			hardwareProvider.ResetSubSystem();
			lunplex_List.Add(new DiskCollection(hardwareProvider));
		}
	}

	/// <summary>
	/// Reading VDSHardwareProviders here loads the providers first if none are cached yet.
	/// </summary>
	public void ReleaseProviders() {
		foreach (DiskCollection hardwareProvider in VDSHardwareProviders) {
			hardwareProvider.Root.ResetSubSystem();
		}
	}

	private object GetObjectFromGuid(Guid guid, Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType objectType) {
		object vDisk = null;
		// Volume Guids are looked up as Disk objects; every other type is passed through
		// unchanged.
		switch (objectType) {
			case Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType.Volume:
				objectType = Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType.Disk;
				break;
		}
		try {
			if (Service != null)
				Service.GetObject(guid, objectType, out vDisk);
		} catch (COMException ) {
			if (!NativeHelpers.IsNonNegative(Service.IsServiceReady()))
				throw new VDSException(VDSSensorResources.VDSServiceIsNotReady);
		}
		return vDisk;
	}

	/// <summary>
	/// If the stored Guid no longer resolves and the observable has a FriendlyName, the Guid is
	/// re-resolved and written back to the observable before a second lookup. With an empty
	/// FriendlyName the first result, possibly null, is returned at once.
	/// </summary>
	public object ResolveObject(VDSSensor_Observable observable) {
		object vDisk = GetObjectFromGuid(observable.Guid, observable.Type);

		if (vDisk != null || string.IsNullOrEmpty(observable.FriendlyName)) return vDisk;
		log.Debug("Guid of " + observable.FriendlyName + " on " + computerName_ + " changed");
		observable.Guid = ResolveGuid(observable);

		// A Guid of Guid.Empty means no match was found, so the second lookup is skipped and null
		// is returned.
		if (observable.Guid != Guid.Empty) {
			vDisk = GetObjectFromGuid(observable.Guid, observable.Type);
		}

		return vDisk;
	}


	
	/// <summary>
	/// Disks, Drives and LUNs are matched by AdditionalInformation, while Controllers, LunPlexes and
	/// Volumes are matched by FriendlyName. These must stay the same keys the Enumerate methods use when
	/// they fill each dictionary.
	/// </summary>
	public Guid ResolveGuid(VDSSensor_Observable observable) {
		// Disk and Volume lookups also call PopulateByType, because Refresh fills only the
		// hardware-side dictionaries.
		RefreshOnce(observable.Type);
		VDSSensor_Observable obj = null;
		switch (observable.Type) {
			case Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType.Disk:
				PopulateByType(observable.Type);
				Disks.TryGetValue(observable.AdditionalInformation, out obj);
				break;
			case Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType.Controller:
				Controllers.TryGetValue(observable.FriendlyName, out obj);
				break;
			case Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType.Drive:
				Drives.TryGetValue(observable.AdditionalInformation, out obj);
				break;
			case Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType.Lun:
				Luns.TryGetValue(observable.AdditionalInformation, out obj);
				break;
			case Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType.LunPlex:
				LunPlexes.TryGetValue(observable.FriendlyName, out obj);
				break;
			case Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType.Volume:
				PopulateByType(observable.Type);
				Volumes.TryGetValue(observable.FriendlyName, out obj);
				break;
			default:
				obj = null;
				break;			
		}
		// An unmatched type or key yields the Guid of a newly created observable.
		if (obj == null)
			obj = new VDSSensor_Observable();

		return obj.Guid;
	}
	/// <summary>
	/// Refreshes with Unknown, which fills controllers and LUNs; disks appear only if
	/// PopulateByType has run before.
	/// </summary>
	public IList<VDSSensor_Observable> ListObservables() {
		RefreshOnce(Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType.Unknown);
		return GetAllObservables();
	}

	private void RefreshOnce(Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType objectType) {
		// The flag is cleared in finally, so a throwing Refresh does not block later refreshes.
		if (refreshing) return;
		try {
			refreshing = true;
			Refresh(objectType);
		} finally {
			refreshing = false;
		}
	}
	#endregion HardwareSensors

	#endregion Methods

	#region CollectionObjects
	public Dictionary<string, VDSSensor_Observable> Volumes {
		get { return volumeDictionary; }
	}
	public Dictionary<string, VDSSensor_Observable> Disks {
		get {
			return disksDictionary;
		}
	}

	private List<DiskQuery> VolumeHardWareProviders {
		get {
			// Loads only while empty, so a service with no usable software providers is queried
			// again on every read.
			if (volume_List.Count == 0) {
				LoadVolumeHardwareProviders();
			}
			return volume_List;
		}
	}

	private void LoadVolumeHardwareProviders() {
		if (Service == null) return;

		// Same one-at-a-time fetch as LoadProviders, but for software providers; items that are
		// not IDriveList are skipped.
		IVdsEnumerator vulcanDrives;
		Service.QueryProviders(DiagnosticFlags.Software, out vulcanDrives);
		object drive;
		uint driveFetchedCount;

		while (true) {
			vulcanDrives.Next(1, out drive, out driveFetchedCount);
			if (driveFetchedCount == 0) break;
			IDriveList driveList = drive as IDriveList;
			if (driveList == null) continue;
			// Each wrapper is given the service so it can resolve its own objects.
			volume_List.Add(new DiskQuery(driveList, Service));
		}
	}

	public void PopulateByType(Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType objectType) {
		if (Service == null) return;
		foreach (DiskQuery volumeProvider in VolumeHardWareProviders) {
			foreach (ObservableEnumerator enumerator in volumeProvider.Results) {
				SubsystemInfo info = enumerator.Root;
				// Subsystems that are foreign, offline or named "invalid" (current-culture,
				// case-insensitive) are skipped for every object type.
				if (info.type == MountFlags.Foreign) continue;
				if (info.kind == ReadMode.Offline) continue;
				if (!string.IsNullOrEmpty(info.name) && info.name.Equals("invalid", StringComparison.CurrentCultureIgnoreCase)) continue;
				switch (objectType) {
					case Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType.Volume:
						EnumerateAsVolume(enumerator);
						break;
					case Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType.Disk:
						EnumerateAsDisk(enumerator);
						break;
					// Unlisted types enumerate disks before volumes.
					default:
						EnumerateAsDisk(enumerator);
						EnumerateAsVolume(enumerator);
						break;
				}
			}
		}
	}

	private void EnumerateAsVolume(ObservableEnumerator volumeProvider) {
		foreach (Settings vVolumeItem in volumeProvider.Volumes) {
			if (string.IsNullOrEmpty(vVolumeItem.Name)) continue;
			// Hidden or missing volumes and volumes whose descriptor is offline are skipped, as
			// are unnamed volumes above.
			if (vVolumeItem.Condition == ErrorSource.Hidden || vVolumeItem.Condition == ErrorSource.Missing || vVolumeItem.Descriptor.kind == QueueMode.Offline) continue;
			VDSSensor_Observable item = new VDSSensor_Observable();
			// Volumes without an identifier are dropped, since ResolveObject looks them up by
			// Guid.
			if (vVolumeItem.Identifier == Guid.Empty) continue;
			item.Guid = vVolumeItem.Identifier;
			item.Type = Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType.Volume;
			item.FriendlyName = vVolumeItem.Name;
			item.AdditionalInformation = vVolumeItem.Descriptor.name;
			// Keyed by FriendlyName with the first entry kept; for example, two volumes named
			// "Data" from different providers leave only the one enumerated first.
			if (volumeDictionary.ContainsKey(item.FriendlyName)) continue;
			volumeDictionary.Add(item.FriendlyName, item);
		}
	}

	private void EnumerateAsDisk(ObservableEnumerator volumeProvider) {
		foreach (DiskObservable diskObservable in volumeProvider.Pools) {
			DiskProperties vDisk = diskObservable.Descriptor;
			// Disks with these flag values or with no media are skipped.
			if (vDisk.flags == 34) continue;
			if (vDisk.flags == 2 || vDisk.flags == 51 || vDisk.diskType == PowerState.NoMedia) continue;
			VDSSensor_Observable item = new VDSSensor_Observable();
			item.Guid = vDisk.id;
			item.Type = Cysaren.ServerSentinel.VDS.COM.Enumerations.ObjectType.Disk;
			// FriendlyName holds the firmware version, while the key and AdditionalInformation
			// hold the PnP id, which ResolveGuid matches on.
			item.FriendlyName = vDisk.firmwareVersion;
			item.AdditionalInformation = vDisk.pnpId;
			disksDictionary[item.AdditionalInformation] = item;
		}
	}


	#endregion CollectionObjects

	/// <summary>
	/// Shared by all instances and named after the VDSSensor type.
	/// </summary>
	protected static readonly ILog log = LogManager.GetLogger(typeof(VDSSensor));
}
