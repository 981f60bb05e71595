namespace Cysaren.ServerSentinel
{
	using Cysaren.DataModel.Service;
	using Cysaren.ServerSentinel.Cleware;
	using Cysaren.ServerSentinel.Persistence;

	/// <summary>
	/// The USB library.
	/// </summary>
	public class USBLibrary : LibraryBase
	{
		/// <summary>
		/// Gets an objects that can do Xml updates of the configuration file for this library.
		/// </summary>
		/// <value>The Xml configuration updater.</value>
		public override IXmlConfigurationUpdater XmlConfigurationUpdater { get { return new USBLibraryXmlConfigurationUpdater(); } }

		/// <summary>
		/// Gets an object that can do database updates for this library.
		/// </summary>
		/// <param name="pPersistenceProvider">The persistence provider used for the service or dialog application that is currently running.</param>
		/// <returns>The database updater.</returns>
		public override IDatabaseUpdater GetDatabaseUpdater(PersistenceProvider pPersistenceProvider)
		{
			return new USBLibraryDatabaseUpdater(pPersistenceProvider);
		}

		/// <summary>
		/// Initializes the library.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();

			// Register listener for signal light events / sensor state changes on Cleware devices with signal lights.
			if (WatchConfig.IsService)
			{
				// Only the service process reacts to sensor state changes; dialog applications
				// load the library without registering the handler.
				SignalLightSensorStatusChangedHandler.Register();
			}
		}

		/// <summary>
		/// Called when Sensor Sentinel shuts down.
		/// </summary>
		public override void Shutdown()
		{
			base.Shutdown();

			// Runs after the base shutdown; the shared USB interface is released here and should
			// not be used by anything after this.
			ClewareApi.Instance.Dispose();
		}
	}
}
