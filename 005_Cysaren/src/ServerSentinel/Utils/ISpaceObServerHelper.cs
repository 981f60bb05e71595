#region Using Directives
using Jam.ServiceModel;
using System.ServiceModel;
using System.Management;
#endregion

namespace Cysaren.ServerSentinel.Utils {
	/// <summary>
	///     Helper for SpaceObServer.
	/// </summary>
	[ ServiceContract ]
	public interface ISpaceObServerHelper : ITestChannel {

		/// <summary>   Gets a value indicating whether SpaceObServer is installed. </summary>
		///
		/// <value> true if SpaceObServer is installed, false if not. </value>
		bool IsSpaceObServerInstalled { [ OperationContract ] get; }

		/// <summary>   Adds a root to database. </summary>
		///
		/// <param name="pPath">                            Full pathname of the file. </param>
		/// <param name="pFollowMountPoints">               true to follow mount points. </param>
		/// <param name="pTrackAlternateDataStreamsAndHardLinks">   true to track alternate data streams
		///                                                 and hard links. </param>
		/// <param name="pCalculateMD5Checksums">           true to calculate the MD5 checksums. </param>
		/// <param name="pPurgeInterval">                   The purge interval. </param>
		/// <param name="pUseChangeJournal">                true to use the change journal. </param>
		/// <param name="pExcludeFilter">                   Specifies the exclude filter. </param>
		/// <param name="pObservingServer">                 The observing server. </param>
		/// <param name="pDatabase">                        The database. </param>
		[ OperationContract ]
		void AddRootToDatabase( string pPath, bool pFollowMountPoints, bool pTrackAlternateDataStreamsAndHardLinks, bool pCalculateMD5Checksums, int pPurgeInterval, bool pUseChangeJournal, string pExcludeFilter, string pObservingServer, string pDatabase );

		/// <summary>   Gets the directory information. </summary>
		///
		/// <param name="pFolderID">    The folder id. </param>
		///
		/// <returns>   The directory information. </returns>
		[ OperationContract ]
		DirectoryInformation GetDirectoryInformation( int pFolderID );

		/// <summary>   Gets the last scan time. </summary>
		///
		/// <param name="pPath">    Full pathname of the file. </param>
		///
		/// <returns>   The last scan time. </returns>
		[ OperationContract ]
		string GetLastScanTime( string pPath );

		/// <summary>
		///     Gets the root folder id.
		/// </summary>
		///
		/// <returns>   The root folder id. </returns>
		[ OperationContract ]
		int GetRootFolderID();

		/// <summary>   Gets the scan state. </summary>
		///
		/// <param name="pPath">    Full pathname of the file. </param>
		///
		/// <returns>   The scan state. </returns>
		[ OperationContract ]
		 ScanState GetScanState( string pPath );

		/// <summary>   Query if 'pPath' is root path available. </summary>
		///
		/// <param name="pPath">    Full pathname of the file. </param>
		///
		/// <returns>   true if root path available, false if not. </returns>
		[ OperationContract ]
		 bool IsRootPathAvailable( string pPath );

		/// <summary>   Schedule scan. </summary>
		///
		/// <param name="pPath">            Full pathname of the file. </param>
		/// <param name="pScanTime">        The scan time. </param>
		/// <param name="pInterval">        The interval. </param>
		/// <param name="pFirstScanDate">   The first scan date. </param>
		[ OperationContract ]
		 void ScheduleScan( string pPath, string pScanTime, int pInterval, string pFirstScanDate );

		/// <summary>   Sets the root directory. </summary>
		///
		/// <param name="pDirectoryPath">   Full pathname of the directory file. </param>
		[ OperationContract ]
		void SetRootDirectory( string pDirectoryPath );

		/// <summary>   Starts the scan. </summary>
		///
		/// <param name="pPath">    Full pathname of the file. </param>
		[ OperationContract ]
		 void StartScan( string pPath );
	}

	#region Scan state

	/// <summary>
	///     Values that represent scan states.
	/// </summary>
	public enum ScanState {
		/// <summary>
		/// Unknown is value 0 and thus default(ScanState), so a field never assigned reads as
		/// Unknown rather than as a real scan state. GetScanState returns these values across a
		/// service contract, so renaming or adding a member changes what both sides of the channel
		/// must understand.
		/// </summary>
		Unknown, 

		NotScannedYet, 

		/// <summary>
		/// InitialScanRunning and UpdateScanRunning both mean a scan is in progress, so a check for
		/// a busy root has to test both.
		/// </summary>
		InitialScanRunning, 

		Scanned, 

		UpdateScanRunning, 

		/// <summary>
		/// ErrorInLastScan is the last member, so adding new members after it leaves the numeric
		/// values of all existing ones unchanged.
		/// </summary>
		ErrorInLastScan 
	};

	#endregion
}
