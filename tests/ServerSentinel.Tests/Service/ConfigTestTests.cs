using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Wcf;
using Jam.ServiceModel;
using Xunit;

namespace ServerSentinel.Tests.Service
{
	/// <summary>
	/// The service's config-test endpoint for the GUI (S5): ConfigTestService hosted on net.tcp as the service
	/// hosts it (016 ServerSentinelService.ConfigureServerSentinelNamedPipe), called through a client channel as
	/// the GUI creates one (015 WcfClientFactory), on a free loopback port of its own.
	/// </summary>
	public class ConfigTestTests
	{
		internal static int FreePort()
		{
			var lListener = new TcpListener(IPAddress.Loopback, 0);
			lListener.Start();
			int lPort = ((IPEndPoint)lListener.LocalEndpoint).Port;
			lListener.Stop();
			return lPort;
		}

		/// <summary>
		/// The binding of both sides: the GUI's (005 WcfBindings, without security). The service builds the same
		/// net.tcp binding without security in 016 ServiceHostManager.CreateBinding.
		/// </summary>
		private static NetTcpBinding CreateBinding()
		{
			NetTcpBinding lBinding = WcfBindings.BuildNetTcpBinding();
			lBinding.Security.Mode = SecurityMode.None;
			return lBinding;
		}

		/// <summary>
		/// Opens ConfigTestService as the service does: both contracts on the one listen address of the port,
		/// told apart by the paths of the service's WCF settings.
		/// </summary>
		private static ServiceHost<ConfigTestService> OpenHost(out Uri pConfigTestUri, out Uri pEventbasedUri)
		{
			ServiceWcfSettings lSettings = Settings.Service.WcfSettings;
			Uri lListenUri = new UriBuilder(Uri.UriSchemeNetTcp, "localhost", FreePort()).Uri;
			pConfigTestUri = new Uri(lListenUri, lSettings.ConfigTestUrlPath);
			pEventbasedUri = new Uri(lListenUri, lSettings.ConfigTestEventbasedUrlPath);
			NetTcpBinding lBinding = CreateBinding();
			var lHost = new ServiceHost<ConfigTestService>(lListenUri);
			lHost.AddServiceEndpoint(typeof(IConfigTestService), lBinding, pConfigTestUri, lListenUri);
			lHost.AddServiceEndpoint(typeof(IConfigTestEventbasedService), lBinding, pEventbasedUri, lListenUri);
			lHost.Open();
			return lHost;
		}

		/// <summary>
		/// A client factory as the GUI creates one (015 WcfClientFactory). The contracts' [NetDataContractSerializer]
		/// is a contract behaviour attribute, which Mono does not read from the interface (on .NET, WCF does): the
		/// framework applies it, as its own hosts and channel factory do.
		/// </summary>
		private static T Prepare<T>(T pFactory) where T : ChannelFactory
		{
			NetDataContractSerializerAttribute.ApplyTo(pFactory.Endpoint);
			return pFactory;
		}

		private static void Close(ICommunicationObject pObject)
		{
			if (pObject.State == CommunicationState.Faulted)
				pObject.Abort();
			else
				pObject.Close();
		}

		[Fact]
		public void S5_ConfigTestServiceTestsASensorOverWcf()
		{
			// On a thread of its own: the channel factory leaves a transaction scope on its thread (see OffThread).
			Gui.SensorDialogTests.OffThread(() =>
			{
				string lFile = Path.Combine(Path.GetTempPath(), "configtest-" + Guid.NewGuid().ToString("N") + ".txt");
				File.WriteAllText(lFile, "12345");
				// A file sensor on this host, as the GUI's sensor editor hands it to TestSensor.
				var lSensor = new FileSensor { Name = "file", ScanPath = lFile };

				ServiceHost<ConfigTestService> lHost = OpenHost(out Uri lConfigTestUri, out Uri _);
				try
				{
					ChannelFactory<IConfigTestService> lFactory = Prepare(new ChannelFactory<IConfigTestService>(CreateBinding(), new EndpointAddress(lConfigTestUri)));
					try
					{
						IConfigTestService lProxy = lFactory.CreateChannel();
						SensorData lResult = lProxy.Test(lSensor);
						Close((ICommunicationObject)lProxy);

						// The derived data class comes back (NetDataContractSerializer), with what Check collected.
						FileSensorData lData = Assert.IsType<FileSensorData>(lResult);
						Assert.Equal(SensorStatus.OK, lData.StatusFlag);
						Assert.Equal(5, lData.Size);
						Assert.Equal(".txt", lData.Extension);
						Assert.Equal(File.GetLastWriteTime(lFile), lData.LastWrite);
					}
					finally
					{
						Close(lFactory);
					}
				}
				finally
				{
					Close(lHost);
					File.Delete(lFile);
				}
			});
		}

		/// <summary>
		/// Collects the sensor data the service publishes, as the GUI's ConfigTestCallback hands it on.
		/// </summary>
		[CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
		private sealed class Callback : IConfigTestCallback
		{
			internal readonly List<SensorData> Published = new List<SensorData>();
			internal readonly ManualResetEventSlim Received = new ManualResetEventSlim();

			public void Publish(SensorData pSensorData)
			{
				lock (Published)
					Published.Add(pSensorData);
				Received.Set();
			}
		}

		[Fact]
		public void S5_EventbasedTestPublishesToTheCallbackUntilStopTest()
		{
			// On a thread of its own: the channel factory leaves a transaction scope on its thread (see OffThread).
			Gui.SensorDialogTests.OffThread(() =>
			{
				string lFolder = Path.Combine(Path.GetTempPath(), "configtest-" + Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(lFolder);
				// A file system sensor (the event-based one) on the folder, reporting created files.
				var lSensor = new FileSystemSensor { Name = "folder", Path = lFolder, TriggerOnCreate = true, NotifyFilters = NotifyFilters.FileName };
				var lCallback = new Callback();
				// A StopTest left waiting fails within seconds, not at the binding's ten minutes.
				NetTcpBinding lBinding = CreateBinding();
				lBinding.SendTimeout = TimeSpan.FromSeconds(20);

				ServiceHost<ConfigTestService> lHost = OpenHost(out Uri _, out Uri lEventbasedUri);
				try
				{
					// As the GUI's TestEventbasedSensorViewModel: a duplex client whose callback receives the data.
					DuplexChannelFactory<IConfigTestEventbasedService> lFactory = Prepare(new DuplexChannelFactory<IConfigTestEventbasedService>(new InstanceContext(lCallback), lBinding, new EndpointAddress(lEventbasedUri)));
					try
					{
						IConfigTestEventbasedService lProxy = lFactory.CreateChannel();
						lProxy.StartTest(lSensor);
						string lCreated = Path.Combine(lFolder, "created.txt");
						File.WriteAllText(lCreated, "x");
						Assert.True(lCallback.Received.Wait(TimeSpan.FromSeconds(20)), "No sensor data was published.");
						FileSystemSensorData lData;
						lock (lCallback.Published)
							lData = Assert.IsType<FileSystemSensorData>(lCallback.Published[0]);
						Assert.Equal(WatcherChangeTypes.Created, lData.Event);
						Assert.Equal(lCreated, lData.Path);

						// StopTest ends the sensor: a file created afterwards is not published. (Mono closes a duplex
						// session channel only after a minute's timeout; the GUI's Dispose then aborts it, as the test does.)
						lProxy.StopTest();
						((ICommunicationObject)lProxy).Abort();
						File.WriteAllText(Path.Combine(lFolder, "after.txt"), "x");
						Thread.Sleep(500);
						lock (lCallback.Published)
							Assert.Single(lCallback.Published);
					}
					finally
					{
						Close(lFactory);
					}
				}
				finally
				{
					Close(lHost);
					Directory.Delete(lFolder, true);
				}
			});
		}
	}
}
