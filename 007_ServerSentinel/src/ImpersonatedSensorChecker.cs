/*
 * Checks the health of storage objects on a host through a StorageInventory, which is created
 * whenever Host is set. CheckObservables first calls EnsureConnect, which polls the inventory's
 * Service and retries. It then resolves each observable's object and maps it to a Health value
 * through a type-specific wrapper. Failures become VDSException; CheckObservables stores that in
 * the result instead of throwing, so results gathered before the failure survive.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.VDS;
using Cysaren.ServerSentinel.VDS.COM;
using Cysaren.ServerSentinel.VDS.COM.Enumerations;

internal class ImpersonatedSensorChecker
{
	#region Fields and Constructor

	private string _host;
	private StorageInventory _currentService;

	public ImpersonatedSensorChecker(string pHost)
	{
		Host = pHost;
	}

	#endregion

	#region Properties

	public string Host
	{
		get { return _host; }
		set
		{
			_host = value;
			// Setting Host always replaces the inventory, so the checker never keeps using the
			// previous host's service.
			CurrentService = new StorageInventory(value);
		}
	}

	private StorageInventory CurrentService
	{
		get { return _currentService; }
		set { _currentService = value; }
	}

	#endregion

	#region Private drivers

	/// <summary>
	/// Makes up to four checks of Service (attempts 0 to 3), waiting 500, 550 and 600 ms between
	/// them, about 1.65 s in all before the fourth check throws CouldNotConnectToVDS. A
	/// COMException is retried the same way and is only rethrown on the last attempt. An access
	/// denial fails at once, with the current Windows user named in the message.
	/// </summary>
	private void EnsureConnect()
	{
		int attempts = 0;
		bool connected = false;
		while (attempts <= 3)
		{
			try
			{
				if (CurrentService.Service != null)
				{
					connected = true;
					break;
				}

				if (attempts >= 3)
				{
					throw new VDSException(
						string.Format(CultureInfo.CurrentCulture, VDSSensorResources.CouldNotConnectToVDS,
						              Host));
				}


			}
			catch (UnauthorizedAccessException ue)
			{ 
				throw new VDSException(

						string.Format(CultureInfo.CurrentCulture, VDSSensorResources.NeedAdminLoggedOn,
						              Host,
						              WindowsIdentity.GetCurrent().Name),ue);
			}
			catch (COMException ce)
			{
				if (attempts >= 3)
					throw new VDSException(ce.Message);
			}

			if (connected)
				break;
			
			Thread.Sleep((attempts + 10) * 50);
			attempts++;
		}
	}

	#endregion

	public IList<VDSSensor_Observable> GetObservables()
	{
		EnsureConnect();

		try
		{
			return CurrentService.ListObservables();
		}
		catch (COMException ce)
		{
			throw new VDSException(string.Format(CultureInfo.CurrentCulture,VDSSensorResources.CouldNotQuery, Host,ce.Message));
		}
	}

	public VDSCheckResult CheckObservables(VDSSensor_Observable[] pObservables)
	{
		bool connected = false;

		// A null array throws NullReferenceException here, before the try block, so it is not
		// caught.
		var checkResult = new VDSCheckResult(pObservables.Length);
		try
		{
			EnsureConnect();

			for (int i = 0; i < pObservables.Length; i++)
			{
				// An observable with neither a Guid nor a FriendlyName cannot be resolved; the
				// thrown VDSException ends the loop and is stored in the result.
				if (pObservables[i].Guid == Guid.Empty)
				{
					if(string.IsNullOrEmpty(pObservables[i].FriendlyName))
						throw new VDSException(VDSSensorResources.ConfigureAgain);
				}
				// The flag makes ReleaseProviders run only once, before the first observable is
				// resolved.
				if (!connected)
				{
					CurrentService.ReleaseProviders();
					connected = true;
				}

				// The Guid is saved before resolving so that a Guid changed during resolution can
				// be detected; that observable is then returned at the same index i.
				Guid checkGuid = pObservables[i].Guid;

				checkResult.HealthResults[i] = GetObservableHealth(pObservables[i]);

				if (pObservables[i].Guid == Guid.Empty)
					continue;

				if (checkGuid != pObservables[i].Guid)
					checkResult.UpdatedObservables[i] = pObservables[i];
			}

		}
		catch (VDSException dsException)
		{
			checkResult.Exception = dsException;
		}

		return checkResult;
	}

	private Health GetObservableHealth(VDSSensor_Observable pObservable)
	{
		object obj = null;

		try
		{
			obj = CurrentService.ResolveObject(pObservable);
		}
		catch (COMException ce)
		{
			throw new VDSException(
				string.Format(CultureInfo.InvariantCulture, VDSSensorResources.CouldNotQueryObject, pObservable.FriendlyName, Host), ce);
		}

		if (obj == null)
			throw new VDSException(
				string.Format(CultureInfo.InvariantCulture, VDSSensorResources.CouldNotQueryObject, pObservable.FriendlyName, Host));

		return GetObservableHealth(pObservable.Type, obj);
	}

	/// <summary>
	/// Types outside the five handled cases return Health.Unknown. Each wrapper gets the object
	/// cast with as, which yields null if the object lacks that interface.
	/// </summary>
	static private Health GetObservableHealth(ObjectType pObservableType, object pObservableObject)
	{
		Health observableHealht = Health.Unknown;

		switch (pObservableType)
		{
			case ObjectType.Controller:
				var controller = new Partition(pObservableObject as IVdsPackProvider);
				observableHealht = controller.Health;
				break;
			case ObjectType.Disk:
				var disk = new DiskObservable(pObservableObject as IVdsDiskProvider);
				observableHealht = disk.CurrentHealth;
				break;
			case ObjectType.Drive:
				var drive = new Enclosure(pObservableObject as IVdsControllerProvider);
				observableHealht = drive.Health;
				break;
			case ObjectType.Lun:
				var lun = new Volume2(pObservableObject as IVdsPack);
				observableHealht = lun.Health;
				break;
			case ObjectType.LunPlex:
				var plex = new StoragePool(pObservableObject as IPackProvider);
				observableHealht = plex.Health;
				break;
		}

		return observableHealht;
	}
}
