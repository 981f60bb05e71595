// Stand-in for System.Data.SQLite's SQLiteConnection: a connection to an SQLite database file that
// hands every call on to Mono.Data.Sqlite's SqliteConnection (libsqlite3). NHibernate's
// SQLite20Driver creates it by name and sets the connection string ("Data Source=file;Version=3").
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SQLite
{
	/// <summary>
	/// A connection to an SQLite database.
	/// </summary>
	public sealed class SQLiteConnection : DbConnection
	{
		#region Fields

		private readonly SqliteConnection mConnection;

		/// <summary>True while <see cref="Open"/> runs.</summary>
		private bool mOpening;

		#endregion

		#region Constructors

		/// <summary>
		/// A closed connection without connection string.
		/// </summary>
		public SQLiteConnection()
		{
			mConnection = new SqliteConnection();
			// State changes are raised as this connection's own (SQLite20Driver switches foreign
			// keys on when the connection opens). The change to Open is raised by Open itself.
			mConnection.StateChange += (pSender, pArgs) =>
			{
				if (!mOpening)
					OnStateChange(pArgs);
			};
		}

		/// <summary>
		/// A closed connection to the database <paramref name="pConnectionString"/> names.
		/// </summary>
		public SQLiteConnection(string pConnectionString) : this()
		{
			ConnectionString = pConnectionString;
		}

		#endregion

		#region Properties

		/// <summary>The Mono.Data.Sqlite connection that does the work.</summary>
		internal SqliteConnection InnerConnection => mConnection;

		public override string ConnectionString
		{
			get => mConnection.ConnectionString;
			set => mConnection.ConnectionString = value;
		}

		public override int ConnectionTimeout => mConnection.ConnectionTimeout;

		public override string Database => mConnection.Database;

		public override string DataSource => mConnection.DataSource;

		public override string ServerVersion => mConnection.ServerVersion;

		public override ConnectionState State => mConnection.State;

		#endregion

		#region Methods

		/// <summary>
		/// Opens the connection, then raises the change to Open. (Mono.Data.Sqlite raises it before
		/// it has finished opening, when a command run from the handler would be aborted.)
		/// </summary>
		public override void Open()
		{
			var originalState = mConnection.State;
			mOpening = true;
			try
			{
				mConnection.Open();
			}
			finally
			{
				mOpening = false;
			}
			if (mConnection.State == ConnectionState.Open && originalState != ConnectionState.Open)
				OnStateChange(new StateChangeEventArgs(originalState, ConnectionState.Open));
		}

		public override void Close()
		{
			mConnection.Close();
		}

		public override void ChangeDatabase(string pDatabaseName)
		{
			mConnection.ChangeDatabase(pDatabaseName);
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel pIsolationLevel)
		{
			return new SQLiteTransaction(this, mConnection.BeginTransaction(pIsolationLevel));
		}

		protected override DbCommand CreateDbCommand()
		{
			return new SQLiteCommand(null, this);
		}

		/// <summary>
		/// The schema collections NHibernate's schema update and validation read (Tables, Columns,
		/// Indexes, ForeignKeys, ReservedWords …).
		/// </summary>
		public override DataTable GetSchema()
		{
			return mConnection.GetSchema();
		}

		public override DataTable GetSchema(string pCollectionName)
		{
			return mConnection.GetSchema(pCollectionName);
		}

		public override DataTable GetSchema(string pCollectionName, string[] pRestrictionValues)
		{
			return mConnection.GetSchema(pCollectionName, pRestrictionValues);
		}

		protected override void Dispose(bool pDisposing)
		{
			if (pDisposing)
				mConnection.Dispose();
			base.Dispose(pDisposing);
		}

		#endregion
	}
}
