/*
 * Copies all rows of one entity type at a time from a source NHibernate database to a target one
 * and reports progress for each copied row. Initialize must set both session factories before
 * Migrate<TEntity> is called. The public Migrate is virtual and does nothing here.
 * Migrate<TEntity> counts the rows, loads them with their whole association graph in one source
 * session, and optionally reorders them in memory. It then replicates the rows that pass the
 * predicate inside a single target transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jam.Diagnostics.Logging;
using NHibernate;
using NHibernate.Linq;

namespace Cysaren.ServerSentinel
{
	public class DatabaseMigraterBase : IDatabaseMigrater
	{
		private static readonly ILog _log = LogManager.GetLogger<DatabaseMigraterBase>();



		private ISessionFactory _sourceSessionFactory;
		protected ISessionFactory SourceSessionFactory
		{
			get => _sourceSessionFactory;
			private set => _sourceSessionFactory = value;
		}

		private readonly int _stepCount;
		public virtual int StepCount => _stepCount;

		private ISessionFactory _targetSessionFactory;
		protected ISessionFactory TargetSessionFactory
		{
			get => _targetSessionFactory;
			private set => _targetSessionFactory = value;
		}



		public void Initialize(ISessionFactory pSourceSessionFactory, ISessionFactory pTargetSessionFactory)
		{
			SourceSessionFactory = pSourceSessionFactory;
			TargetSessionFactory = pTargetSessionFactory;
		}

		public virtual void Migrate(IProgress<DetailedProgress> pTotalProgress, IProgress<DetailedProgress> pCurrentProgress)
		{
		}

		protected void Migrate<TEntity>(IProgress<DetailedProgress> pProgress, string pEntityNameForProgress, ReplicationMode pReplicationMode, Func<TEntity, bool> pPredicate = null, Func<IEnumerable<TEntity>, IEnumerable<TEntity>> pOrderFunc = null) where TEntity : class
		{
			_log.InfoFormat("Migration läuft für '{0}'.", pEntityNameForProgress);

			int current = 0;
			int count;
			using (var sourceSession = SourceSessionFactory.OpenSession())
				count = sourceSession.QueryOver<TEntity>().ToRowCountQuery().List<int>().Sum();
			pProgress.Report(new DetailedProgress(current, count, pEntityNameForProgress));

			IList<TEntity> entities;
			using (var sourceSession = SourceSessionFactory.OpenSession())
			{
				entities = sourceSession.Query<TEntity>().ToList();
				// Replication cascades only into loaded collections and objects, and it runs after
				// this session has closed, so they are loaded now.
				var loaded = new HashSet<object>();
				foreach (var entity in entities)
					LoadReferences(sourceSession, entity, loaded);
			}

			// Ordering happens in memory after loading, so pOrderFunc sees the fully loaded list.
			if (pOrderFunc != null)
				entities = pOrderFunc(entities).ToList();

			using (var targetSession = TargetSessionFactory.OpenSession())
			using (var transaction = targetSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
			{
				foreach (var entity in entities)
				{
					if (pPredicate == null || pPredicate(entity))
					{
						// The replication mode decides what happens when a row with the same
						// identifier already exists in the target.
						targetSession.Replicate(entity, pReplicationMode);
						pProgress.Report(new DetailedProgress(++current, count, pEntityNameForProgress));
					}
				}

				// There is one commit for the whole entity type. If it is never reached, disposing
				// the transaction rolls back every row replicated so far.
				targetSession.Transaction.Commit();
			}

			_log.InfoFormat("Migration abgeschlossen für '{0}'.", pEntityNameForProgress);
		}

		/// <summary>
		/// Loads the collections and referenced objects of pEntity, and theirs, through pSession.
		/// </summary>
		private static void LoadReferences(ISession pSession, object pEntity, HashSet<object> pLoaded)
		{
			// HashSet.Add returns false for an object already visited. This stops the recursion on
			// cyclic references and keeps shared objects from being walked twice.
			if (pEntity == null || !pLoaded.Add(pEntity))
				return;
			NHibernateUtil.Initialize(pEntity);
			// GetClass resolves a proxy to its real class. When that class has no class metadata,
			// there is nothing more to walk.
			var metadata = pSession.SessionFactory.GetClassMetadata(NHibernateUtil.GetClass(pEntity));
			if (metadata == null)
				return;
			for (int i = 0; i < metadata.PropertyNames.Length; i++)
			{
				// Only entity references and collections are followed; plain values are skipped.
				if (!metadata.PropertyTypes[i].IsAssociationType)
					continue;
				object value = metadata.GetPropertyValue(pEntity, metadata.PropertyNames[i]);
				if (!metadata.PropertyTypes[i].IsCollectionType)
				{
					LoadReferences(pSession, value, pLoaded);
					continue;
				}
				NHibernateUtil.Initialize(value);
				// A null collection is iterated as an empty array.
				foreach (var element in (System.Collections.IEnumerable)value ?? new object[0])
					LoadReferences(pSession, element, pLoaded);
			}
		}
	}
}
