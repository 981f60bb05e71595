// Stand-in for System.Data.SQLite's SQLiteCommand: an SQL statement on an SQLiteConnection that
// hands every call on to Mono.Data.Sqlite's SqliteCommand. Parameters and data readers are
// Mono.Data.Sqlite's own.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SQLite
{
	/// <summary>
	/// An SQL statement run on an <see cref="SQLiteConnection"/>.
	/// </summary>
	public sealed class SQLiteCommand : DbCommand
	{
		#region Fields

		private readonly SqliteCommand mCommand = new SqliteCommand();
		private SQLiteConnection mConnection;
		private SQLiteTransaction mTransaction;

		#endregion

		#region Constructors

		/// <summary>
		/// A command without text or connection (SQLite20Driver creates it so).
		/// </summary>
		public SQLiteCommand()
		{
		}

		/// <summary>
		/// The command <paramref name="pCommandText"/> on <paramref name="pConnection"/>.
		/// </summary>
		public SQLiteCommand(string pCommandText, SQLiteConnection pConnection)
		{
			CommandText = pCommandText;
			DbConnection = pConnection;
		}

		#endregion

		#region Properties

		public override string CommandText
		{
			get => mCommand.CommandText;
			set => mCommand.CommandText = value;
		}

		public override int CommandTimeout
		{
			get => mCommand.CommandTimeout;
			set => mCommand.CommandTimeout = value;
		}

		public override CommandType CommandType
		{
			get => mCommand.CommandType;
			set => mCommand.CommandType = value;
		}

		public override UpdateRowSource UpdatedRowSource
		{
			get => mCommand.UpdatedRowSource;
			set => mCommand.UpdatedRowSource = value;
		}

		public override bool DesignTimeVisible
		{
			get => mCommand.DesignTimeVisible;
			set => mCommand.DesignTimeVisible = value;
		}

		protected override DbConnection DbConnection
		{
			get => mConnection;
			set
			{
				if (value != null && !(value is SQLiteConnection))
					throw new ArgumentException("An SQLiteCommand needs an SQLiteConnection.", nameof(value));
				mConnection = (SQLiteConnection) value;
				mCommand.Connection = mConnection?.InnerConnection;
			}
		}

		protected override DbTransaction DbTransaction
		{
			get => mTransaction;
			set
			{
				if (value != null && !(value is SQLiteTransaction))
					throw new ArgumentException("An SQLiteCommand needs an SQLiteTransaction.", nameof(value));
				mTransaction = (SQLiteTransaction) value;
				mCommand.Transaction = mTransaction?.InnerTransaction;
			}
		}

		protected override DbParameterCollection DbParameterCollection => mCommand.Parameters;

		#endregion

		#region Methods

		public override void Cancel()
		{
			mCommand.Cancel();
		}

		public override void Prepare()
		{
			mCommand.Prepare();
		}

		protected override DbParameter CreateDbParameter()
		{
			return mCommand.CreateParameter();
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior pBehavior)
		{
			return mCommand.ExecuteReader(pBehavior);
		}

		public override int ExecuteNonQuery()
		{
			return mCommand.ExecuteNonQuery();
		}

		public override object ExecuteScalar()
		{
			return mCommand.ExecuteScalar();
		}

		protected override void Dispose(bool pDisposing)
		{
			if (pDisposing)
				mCommand.Dispose();
			base.Dispose(pDisposing);
		}

		#endregion
	}
}
