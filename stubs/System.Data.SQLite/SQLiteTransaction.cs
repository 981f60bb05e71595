// Stand-in for System.Data.SQLite's SQLiteTransaction: a transaction on an SQLiteConnection that
// hands on to Mono.Data.Sqlite's SqliteTransaction.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SQLite
{
	/// <summary>
	/// A transaction begun by <see cref="SQLiteConnection.BeginTransaction()"/>.
	/// </summary>
	public sealed class SQLiteTransaction : DbTransaction
	{
		#region Fields

		private readonly SQLiteConnection mConnection;
		private readonly SqliteTransaction mTransaction;

		#endregion

		#region Constructors

		internal SQLiteTransaction(SQLiteConnection pConnection, SqliteTransaction pTransaction)
		{
			mConnection = pConnection;
			mTransaction = pTransaction;
		}

		#endregion

		#region Properties

		/// <summary>The Mono.Data.Sqlite transaction that does the work.</summary>
		internal SqliteTransaction InnerTransaction => mTransaction;

		protected override DbConnection DbConnection => mConnection;

		public override IsolationLevel IsolationLevel => mTransaction.IsolationLevel;

		#endregion

		#region Methods

		public override void Commit()
		{
			mTransaction.Commit();
		}

		public override void Rollback()
		{
			mTransaction.Rollback();
		}

		protected override void Dispose(bool pDisposing)
		{
			if (pDisposing)
				mTransaction.Dispose();
			base.Dispose(pDisposing);
		}

		#endregion
	}
}
