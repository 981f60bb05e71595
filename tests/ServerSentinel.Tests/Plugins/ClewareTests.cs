using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Cleware;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Device;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Service.Scheduler.Quartz;
using Xunit;

namespace ServerSentinel.Tests.Plugins
{
	/// <summary>
	/// The USB plug-in's Cleware sensors (U1), actions (U2) and the signal light that follows the sensors' state
	/// (U3), through the Cleware library's stand-in (stubs/USBaccess) with devices the test plugs in by its own calls.
	/// </summary>
	[Collection("WatchConfig")] // WatchConfig is one per process.
	public class ClewareTests : IClassFixture<PluginHost>
	{
		private const int Temperature = 1001, Humidity = 1002, Contact = 1003, Alarm = 1004, SignalLight = 1005, Socket = 1006;
		private const int Switch0 = 16, Switch1 = 17, Switch2 = 18;
		private static bool sPlugged;
		private readonly WatchConfig mConfig;

		public ClewareTests(PluginHost pHost)
		{
			mConfig = pHost.Config;
			if (!sPlugged)
				PlugDevicesIn();
			sPlugged = true;
		}

		/// <summary>
		/// Puts the devices into the stand-in's table: a temperature sensor at 21.5 °C, a humidity sensor (45 %,
		/// 22 °C), a closed contact, an alarm, a signal light and a switchable socket.
		/// </summary>
		private static void PlugDevicesIn()
		{
			var lAdd = StandIn<AddDevice>("CWStandInAddDevice");
			lAdd(Temperature, (int)DeviceType.TemperatureDevice, 1, 0, 0);
			lAdd(Humidity, (int)DeviceType.HumidityDevice1, 1, 0, 0);
			lAdd(Contact, (int)DeviceType.ContactDevice00, 1, 1, 0);
			lAdd(Alarm, (int)DeviceType.SwitchDevice1, 1, 1, 2);
			lAdd(SignalLight, (int)DeviceType.SwitchDevice1, 1, 3, 1);
			lAdd(Socket, (int)DeviceType.SwitchDevice1, 1, 1, 0);
			StandIn<SetValues>("CWStandInSetValues")(Temperature, 21.5f, -200);
			StandIn<SetValues>("CWStandInSetValues")(Humidity, 22, 45);
			StandIn<SetSwitch>("CWStandInSetSwitch")(Contact, Switch0, 1);
			// ClewareApi looks for the attached devices once, when it is created (the WMI watch for plugged devices
			// does not run under Mono); a test before may have had it created before these were plugged in, so it
			// is created again, as when the service starts.
			typeof(ClewareApi).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static)
				.SetValue(null, new Lazy<ClewareApi>(() => (ClewareApi)Activator.CreateInstance(typeof(ClewareApi), true)));
		}

		#region The stand-in's own calls, in the library the plug-in uses (bin/Libraries/libusbaccess.so)

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)] private delegate int AddDevice(int pSerialNumber, int pType, int pVersion, int pSwitchCount, int pFlags);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)] private delegate int SetValues(int pSerialNumber, float pTemperature, float pHumidity);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)] private delegate int SetSwitch(int pSerialNumber, int pSwitchId, int pState);
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)] private delegate int GetSwitch(int pSerialNumber, int pSwitchId);

		private static T StandIn<T>(string pName) where T : Delegate
		{
			IntPtr lLibrary = dlopen(Path.Combine(PluginHost.Bin, "Libraries", "libusbaccess.so"), 2 /* RTLD_NOW */);
			return (T)Marshal.GetDelegateForFunctionPointer(dlsym(lLibrary, pName), typeof(T));
		}

		[DllImport("libdl.so.2")] private static extern IntPtr dlopen(string pFile, int pMode);
		[DllImport("libdl.so.2")] private static extern IntPtr dlsym(IntPtr pLibrary, string pName);

		/// <summary>The lamps of the signal light: red, yellow, green (1 lit).</summary>
		private static int[] Lamps()
		{
			var lGet = StandIn<GetSwitch>("CWStandInGetSwitch");
			return new[] { lGet(SignalLight, Switch0), lGet(SignalLight, Switch1), lGet(SignalLight, Switch2) };
		}

		#endregion

		/// <summary>
		/// An activated sensor in the service's repository, as the sensor editor saves it.
		/// </summary>
		private Sensor Add(Sensor pSensor)
		{
			pSensor.Name = pSensor.GetType().Name;
			pSensor.ParentGroup = mConfig.GroupRepository.Single();
			pSensor.State = SensorState.Activated;
			mConfig.SensorRepository.Add(pSensor);
			return pSensor;
		}

		/// <summary>
		/// The sensor's scheduled check as the service runs it; gives the data it saved.
		/// </summary>
		private static SensorData Check(Sensor pSensor)
		{
			new SensorJob { SensorGuid = pSensor.Guid }.Execute(null).Wait();
			return SensorDataRepository.Instance.Get(pSensor, 1).Single();
		}

		[Fact]
		public void U1_ClewareSensorsReadTheirDevices()
		{
			// As the editors leave them: the devices in the hardware devices, each sensor with its device.
			var lTemperature = new ClewareTemperatureDevice { Name = "rack", SerialNumber = Temperature };
			var lHumidity = new ClewareHumidityDevice { Name = "room", SerialNumber = Humidity };
			var lContact = new ClewareContactDevice { Name = "door", SerialNumber = Contact };
			mConfig.HardwareDeviceRepository.Add(lTemperature);
			mConfig.HardwareDeviceRepository.Add(lHumidity);
			mConfig.HardwareDeviceRepository.Add(lContact);

			var lTemperatureData = (TemperatureSensorData)Check(Add(new TemperatureSensor { Device = lTemperature }));
			Assert.Equal(SensorStatus.OK, lTemperatureData.StatusFlag);
			Assert.Equal(21.5, lTemperatureData.Temperature);
			var lHumidityData = (HumiditySensorData)Check(Add(new HumiditySensor { Device = lHumidity }));
			Assert.Equal(45, lHumidityData.Humidity);
			Assert.Equal(22, lHumidityData.Temperature);
			Assert.Equal(ContactStatusEnumeration.True, ((ContactSensorData)Check(Add(new ContactSensor { Device = lContact }))).ContactStatus);
		}

		[Fact]
		public void U1_ClewareSensorReportsADeviceThatIsNotPluggedIn()
		{
			var lDevice = new ClewareTemperatureDevice { Name = "gone", SerialNumber = 4711 };
			mConfig.HardwareDeviceRepository.Add(lDevice);

			SensorData lData = Check(Add(new TemperatureSensor { Device = lDevice }));

			Assert.Equal(SensorStatus.ERROR, lData.StatusFlag);
			Assert.False(string.IsNullOrEmpty(lData.ErrorMessage));
		}

		[Fact]
		public void U2_ClewareActionsSwitchTheirDevices()
		{
			Condition lCondition = PluginHost.Fire(out Sensor lSensor);
			var lAlarm = new ClewareAlarmDevice { Name = "alarm", SerialNumber = Alarm };
			var lLight = new ClewareSignalLightDevice { Name = "light", SerialNumber = SignalLight };
			var lSocket = new ClewareSwitchDevice { Name = "socket", SerialNumber = Socket };
			mConfig.HardwareDeviceRepository.Add(lAlarm);
			mConfig.HardwareDeviceRepository.Add(lLight);
			mConfig.HardwareDeviceRepository.Add(lSocket);
			// The signal-light action works only while the light does not follow all sensors (a setting).
			Settings.Service.General.SignalLightNotification = false;
			try
			{
				Assert.Equal(ActionResultTypes.OK, new ActionAlarm { Name = "alarm", Device = lAlarm }.Execute(lSensor, lCondition).Type);
				Assert.Equal(ActionResultTypes.OK, new ActionSignalLight { Name = "red", Device = lLight, SetStatus = AmpelStates.Red }.Execute(lSensor, lCondition).Type);
				Assert.Equal(ActionResultTypes.OK, new ActionSwitchableSocket { Name = "on", Device = lSocket, PowerSocket0 = SwitchPowerOperations.On }.Execute(lSensor, lCondition).Type);

				var lGet = StandIn<GetSwitch>("CWStandInGetSwitch");
				Assert.Equal(1, lGet(Alarm, Switch0));
				Assert.Equal(new[] { 1, 0, 0 }, Lamps());
				Assert.Equal(1, lGet(Socket, Switch0));
				// With the setting off, a sensor added to the repository does not switch the light.
				var lRack = new ClewareTemperatureDevice { Name = "rack", SerialNumber = Temperature };
				mConfig.HardwareDeviceRepository.Add(lRack);
				Add(new TemperatureSensor { Device = lRack });
				Assert.Equal(new[] { 1, 0, 0 }, Lamps());
			}
			finally
			{
				Settings.Service.General.SignalLightNotification = true;
			}
		}

		[Fact]
		public void U2_ClewareActionReportsADeviceThatIsNotPluggedIn()
		{
			Condition lCondition = PluginHost.Fire(out Sensor lSensor);
			var lAlarm = new ClewareAlarmDevice { Name = "gone", SerialNumber = 4712 };
			mConfig.HardwareDeviceRepository.Add(lAlarm);

			Assert.Equal(ActionResultTypes.Error, new ActionAlarm { Name = "alarm", Device = lAlarm }.Execute(lSensor, lCondition).Type);
		}

		[Fact]
		public void U3_SignalLightFollowsTheSensorsState()
		{
			var lDevice = new ClewareTemperatureDevice { Name = "rack", SerialNumber = Temperature };
			mConfig.HardwareDeviceRepository.Add(lDevice);
			Sensor lSensor = Add(new TemperatureSensor { Device = lDevice });
			ServiceGeneralSettings lSettings = Settings.Service.General;
			try
			{
				// As the settings dialog leaves it: the signal light shows the state of the chosen sensor.
				lSettings.SignalLightNotification = true;
				lSettings.SignalLightNotificationMode = GlobalNotificationMode.SelectedOnly;
				lSettings.SensorsForSignalLight = new HashSet<Guid> { lSensor.Guid };

				Assert.Equal(SensorStatus.OK, Check(lSensor).StatusFlag);
				Assert.Equal(new[] { 0, 0, 1 }, Lamps());
				// The device has no reading (-200 °C: not available): the check fails, the light turns red.
				StandIn<SetValues>("CWStandInSetValues")(Temperature, -200, -200);
				Assert.Equal(SensorStatus.ERROR, Check(lSensor).StatusFlag);
				Assert.Equal(new[] { 1, 0, 0 }, Lamps());
				// Switched off, the sensor recovers; switched on again, the light shows that.
				lSettings.SignalLightNotification = false;
				StandIn<SetValues>("CWStandInSetValues")(Temperature, 21.5f, -200);
				Assert.Equal(SensorStatus.OK, Check(lSensor).StatusFlag);
				lSettings.SignalLightNotification = true;
				Assert.Equal(new[] { 0, 0, 1 }, Lamps());
			}
			finally
			{
				lSettings.SignalLightNotification = true;
				StandIn<SetValues>("CWStandInSetValues")(Temperature, 21.5f, -200);
				lSettings.SensorsForSignalLight = new HashSet<Guid>();
				lSettings.SignalLightNotificationMode = GlobalNotificationMode.AllSensors;
			}
		}
	}
}
