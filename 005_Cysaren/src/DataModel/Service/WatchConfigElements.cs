using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Security.Cryptography;
using Jam.Shell;
using Jam.Shell.Enum;

namespace Cysaren.DataModel.Service
{
	/// <summary>
	/// A class to store Assembly references for caching
	/// </summary>
	public class CachedUserAssembly
	{
		private Assembly _assembly;
		/// <summary>
		/// The assembly instance
		/// </summary>
		public Assembly CachedAssembly
		{
			get
			{
				return _assembly;
			}
			set
			{
				_assembly = value;
			}
		}

		private bool _processed;
		/// <summary>
		/// If the user code has been walked through for a given execution
		/// </summary>
		public bool Processed
		{
			get
			{
				return _processed;
			}
			set
			{
				_processed = value;
			}
		}

		/// <summary>
		/// Processed records whether the assembly has been walked through for the current run.
		/// </summary>
		public CachedUserAssembly(Assembly pAssembly, bool pProcessed)
		{
			CachedAssembly = pAssembly;
			Processed = pProcessed;
		}
	}

	public class DatabaseLostException
	{
		private bool _connectionLost;
		public bool ConnectionLost
		{
			get
			{
				return _connectionLost;
			}
			set
			{
				_connectionLost = value;
			}
		}
	}

	/// <summary>
	/// A class to hold information about work items in the BackgroundWorker
	/// </summary>
	public class SentinelWorkItem : BasicWorkItem
	{
		/// <summary>
		/// The friendly name description of the work item
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
		}

		private readonly string _name = string.Empty;

		/// <summary>
		/// The action to be performed
		/// </summary>
		private readonly Action<object> _action;

		public SentinelWorkItem(Action<object> pAction, string pName)
		{
			_action = pAction;
			_name = pName;
		}

		/// <summary>
		/// Performs the assigned work on the assigned thread
		/// </summary>
		public override void DoWork()
		{
			// Work that has been terminated before it starts is skipped. The action is always
			// passed null.
			if (!this.IsTerminated)
				_action(null);
		}

		/// <summary>
		/// Returns the name of the work item
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return Name;
		}
	}

	#region Events Classes

	public class DataEventArgs<T> : EventArgs
	{
		private readonly T _Data;
		public T Data
		{
			get
			{
				return _Data;
			}
		}

		public DataEventArgs(T pData)
		{
			_Data = pData;
		}
	}

	public class StartupEventArgs : EventArgs
	{
		private readonly StartupStage _startupStage;
		public StartupStage StartupStage
		{
			get
			{
				return _startupStage;
			}
		}

		public static int Count
		{
			// The number of stages, e.g. 5 when StartupStage declares five members. This counts
			// values, so members that share a value are counted once each.
			get { return Enum.GetValues(typeof (StartupStage)).Length; }
		}

		public StartupEventArgs(StartupStage pStartupStage)
		{
			_startupStage = pStartupStage;
		}
	}

	#endregion
}
