using System;
using System.Globalization;

namespace Cysaren.ServerSentinel.Persistence
{
	using NHibernate;

	public static class SessionExtensions
	{
		/// <summary>
		/// The columns reach the dialect as name and sort-order pairs. This SQL does not go through
		/// BindNames, so any names in it are whatever the dialect writes into the text.
		/// </summary>
		public static void CreateIndexIfNotExits( this ISession pSession, string pTableName, params Tuple<string, NHibernate.Mapping.SortOrder>[] pColumns )
		{
			string lCreateIndexIfNotExistsQuery = pSession.GetSessionImplementation().Factory.Dialect.GetCreateIndexIfNotExitsQuery( pTableName, pColumns );

			// ExecuteUpdate runs the statement as native SQL, and its affected-row count is
			// discarded.
			pSession.CreateSQLQuery( lCreateIndexIfNotExistsQuery ).ExecuteUpdate();
		}

		public static void CreateIndexIfNotExits( this IStatelessSession pSession, string pTableName, params Tuple<string, NHibernate.Mapping.SortOrder>[] pColumns )
		{
			string lCreateIndexIfNotExistsQuery = pSession.GetSessionImplementation().Factory.Dialect.GetCreateIndexIfNotExitsQuery( pTableName, pColumns );

			pSession.CreateSQLQuery( lCreateIndexIfNotExistsQuery ).ExecuteUpdate();
		}

		public static void DropColumnIfExists(this ISession pSession, string pTableName, string pColumnName)
		{
			string lDropColumnIfExsistsQuery = pSession.GetSessionImplementation().Factory.Dialect.GetDropColumnIfExistsQuery( pTableName, pColumnName );

			// BindNames fills :pTableName and :pColumnName only where the dialect's SQL declares
			// them. Null goes in the index slot because this statement names no index.
			BindNames( pSession.CreateSQLQuery( lDropColumnIfExsistsQuery ), pTableName, pColumnName, null ).ExecuteUpdate();
		}

		public static void DropColumnIfExists(this IStatelessSession pSession, string pTableName, string pColumnName)
		{
			string lDropColumnIfExsistsQuery = pSession.GetSessionImplementation().Factory.Dialect.GetDropColumnIfExistsQuery( pTableName, pColumnName );

			BindNames( pSession.CreateSQLQuery( lDropColumnIfExsistsQuery ), pTableName, pColumnName, null ).ExecuteUpdate();
		}

		public static void DropForeignKeysForColumn( this ISession pSession, string pTableName, string pColumnName )
		{
			string lDropForeignKeysForColumnQuery = pSession.GetSessionImplementation().Factory.Dialect.GetDropForeignKeysForColumn( pTableName, pColumnName );

			BindNames( pSession.CreateSQLQuery( lDropForeignKeysForColumnQuery ), pTableName, pColumnName, null ).ExecuteUpdate();
		}

		public static void DropForeignKeysForColumn( this IStatelessSession pSession, string pTableName, string pColumnName )
		{
			string lDropForeignKeysForColumnQuery = pSession.GetSessionImplementation().Factory.Dialect.GetDropForeignKeysForColumn( pTableName, pColumnName );

			BindNames( pSession.CreateSQLQuery( lDropForeignKeysForColumnQuery ), pTableName, pColumnName, null ).ExecuteUpdate();
		}

		public static void DropIndicesForColumn( this ISession pSession, string pTableName, string pColumnName )
		{
			string lDropIndicesForColumnQuery = pSession.GetSessionImplementation().Factory.Dialect.GetDropIndicesForColumn( pTableName, pColumnName );

			BindNames( pSession.CreateSQLQuery( lDropIndicesForColumnQuery ), pTableName, pColumnName, null ).ExecuteUpdate();
		}

		public static void DropIndicesForColumn( this IStatelessSession pSession, string pTableName, string pColumnName )
		{
			string lDropIndicesForColumnQuery = pSession.GetSessionImplementation().Factory.Dialect.GetDropIndicesForColumn( pTableName, pColumnName );

			BindNames( pSession.CreateSQLQuery( lDropIndicesForColumnQuery ), pTableName, pColumnName, null ).ExecuteUpdate();
		}

		public static void DropIndexIfExixts(this ISession pSession, string pIndexName, string pTableName)
		{
			string lDropIndexIfExistsQuery = pSession.GetSessionImplementation().Factory.Dialect.GetDropIndexIfExistsQuery( pIndexName, pTableName );

			// The order is swapped: the index name comes first here but last in BindNames, which
			// binds it to :pIndexName. The column slot is null.
			BindNames( pSession.CreateSQLQuery( lDropIndexIfExistsQuery ), pTableName, null, pIndexName ).ExecuteUpdate();
		}

		public static void DropIndexIfExixts(this IStatelessSession pSession, string pIndexName, string pTableName)
		{
			string lDropIndexIfExistsQuery = pSession.GetSessionImplementation().Factory.Dialect.GetDropIndexIfExistsQuery( pIndexName, pTableName );

			BindNames( pSession.CreateSQLQuery( lDropIndexIfExistsQuery ), pTableName, null, pIndexName ).ExecuteUpdate();
		}

		public static void DropTableIfExists(this ISession pSession, string pTableName)
		{
			string lDropTableIfExistsQuery = pSession.GetSessionImplementation().Factory.Dialect.GetDropTableIfExistsQuery( pTableName );

			// Only the table name is supplied to BindNames, because dropping a table needs no
			// column or index name.
			BindNames( pSession.CreateSQLQuery( lDropTableIfExistsQuery ), pTableName, null, null ).ExecuteUpdate();
		}

		public static void DropTableIfExists(this IStatelessSession pSession, string pTableName)
		{
			string lDropTableIfExistsQuery = pSession.GetSessionImplementation().Factory.Dialect.GetDropTableIfExistsQuery( pTableName );

			BindNames( pSession.CreateSQLQuery( lDropTableIfExistsQuery ), pTableName, null, null ).ExecuteUpdate();
		}

		public static bool ExistColumns( this ISession pSession, string pTableName, params string[] pColumnNames )
		{
			// The column names are not bound as parameters, so they appear in the query only as
			// the dialect writes them into the text.
			string lExistsColumnQuery = pSession.GetSessionImplementation().Factory.Dialect.GetExistColumnsQuery( pTableName, pColumnNames );

			// UniqueResult returns the single value the dialect's query selects. Going through
			// Int16 turns numeric results into a bool: 0 gives false and 1 or any other nonzero
			// value gives true. A null result converts to 0 and so to false. A value outside the
			// Int16 range throws OverflowException.
			bool lExists = Convert.ToBoolean( Convert.ToInt16( pSession.CreateSQLQuery( lExistsColumnQuery ).UniqueResult(), CultureInfo.InvariantCulture ), CultureInfo.InvariantCulture );

			return lExists;
		}

		public static bool ExistColumns( this IStatelessSession pSession, string pTableName, params string[] pColumnNames)
		{
			string lExistsColumnQuery = pSession.GetSessionImplementation().Factory.Dialect.GetExistColumnsQuery( pTableName, pColumnNames );

			bool lExists = Convert.ToBoolean( Convert.ToInt16( pSession.CreateSQLQuery( lExistsColumnQuery ).UniqueResult(), CultureInfo.InvariantCulture ), CultureInfo.InvariantCulture );

			return lExists;
		}

		public static bool ExistTable(this ISession pSession, string pTableName)
		{
			string lExistTableQuery = pSession.GetSessionImplementation().Factory.Dialect.GetExistTableQuery( pTableName );

			// This uses the same scalar-to-bool conversion as ExistColumns, except that the table
			// name is bound through BindNames before the query runs.
			bool lExists = Convert.ToBoolean( Convert.ToInt16( BindNames( pSession.CreateSQLQuery( lExistTableQuery ), pTableName, null, null ).UniqueResult(), CultureInfo.InvariantCulture ), CultureInfo.InvariantCulture );

			return lExists;
		}

		public static bool ExistTable(this IStatelessSession pSession, string pTableName)
		{
			string lExistTableQuery = pSession.GetSessionImplementation().Factory.Dialect.GetExistTableQuery( pTableName );

			bool lExists = Convert.ToBoolean( Convert.ToInt16( BindNames( pSession.CreateSQLQuery( lExistTableQuery ), pTableName, null, null ).UniqueResult(), CultureInfo.InvariantCulture ), CultureInfo.InvariantCulture );

			return lExists;
		}

		/// <summary>
		/// Merge entity into the NHibernate session and database.
		/// </summary>
		/// <typeparam name="T">The type of the entity.</typeparam>
		/// <param name="pSession">The session.</param>
		/// <param name="pEntity">The entity to merge.</param>
		/// <param name="pMergeVersion">if set to <c>true</c> the concurrancy and versioning is maintained by merge.</param>
		/// <example>
		/// Concurrancy and versioning is maintained by merge.
		/// <code>
		/// using (session.BeginTransaction()) someEntity = session.Merge(someEntity, pMergeVersion: true);
		/// </code>
		/// </example>
		/// <example>
		/// Concurrancy and versioning is <b>NOT</b> maintained by merge.
		/// <code>
		/// using (session.BeginTransaction()) someEntity = session.Merge(someEntity);
		/// </code>
		/// </example>
		public static T Merge<T>( this ISession pSession, T pEntity, bool pMergeVersion = false ) where T : class
		{
			// Without the flag this is a plain ISession.Merge, and the entity's version property
			// is left as it is.
			if ( !pMergeVersion ) return pSession.Merge( pEntity );

			var lSession = pSession.GetSessionImplementation();
			// Passing null as the entity name makes the session resolve the persister from the
			// entity's runtime class.
			var lPersister = lSession.GetEntityPersister( null, pEntity );

			// An unversioned entity has no version property to refresh, so it is merged directly.
			if ( ! lPersister.IsVersioned ) return pSession.Merge( pEntity );

			var lIdentifier = lPersister.GetIdentifier( pEntity );

			// GetCurrentVersion reads the version stored in the database for this identifier, and
			// that value is written into the entity before Merge. For example, if the entity
			// carries version 3 while the row holds 5, the entity is set to 5, so Merge works
			// against the stored version instead of 3.
			object lCurrentVersion = lPersister.GetCurrentVersion( lIdentifier, lSession );
			// VersionPropertyIndex is the version property's position in the metamodel's property
			// list, which is the index SetPropertyValue expects.
			int lIndex = lPersister.EntityMetamodel.VersionPropertyIndex;
			lPersister.SetPropertyValue( pEntity, lIndex, lCurrentVersion );

			return pSession.Merge( pEntity );
		}

		/// <summary>
		/// Binds the names that the dialect's SQL compares as values (:pTableName, :pColumnName,
		/// :pIndexName); SQL without such parameters is returned unchanged.
		/// </summary>
		private static ISQLQuery BindNames( ISQLQuery pQuery, string pTableName, string pColumnName, string pIndexName )
		{
			// Only the parameters the SQL actually declares are visited, so a dialect may use any
			// subset of the three names. Other named parameters are left unset here.
			foreach ( string lName in pQuery.NamedParameters )
			{
				// The match is exact and case-sensitive, so a parameter written as :ptablename
				// would not be bound.
				if ( lName == "pTableName" ) pQuery.SetString( lName, pTableName );
				else if ( lName == "pColumnName" ) pQuery.SetString( lName, pColumnName );
				else if ( lName == "pIndexName" ) pQuery.SetString( lName, pIndexName );
			}

			// The same query instance is returned, so callers can chain ExecuteUpdate or
			// UniqueResult directly.
			return pQuery;
		}
	}
}
