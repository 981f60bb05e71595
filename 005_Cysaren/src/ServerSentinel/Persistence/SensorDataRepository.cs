/*
 * Reads and deletes stored sensor readings through NHibernate sessions, exposed as a lazily
 * created singleton. Every database access goes through PerformOperation, which opens a fresh
 * session, optionally wraps the work in a read-committed transaction and runs it inside
 * ExecuteWithRetry. Bulk deletions skip that outer transaction and instead commit pages of
 * PAGE_SIZE rows one at a time through DeleteEntries, so work committed before a failure or
 * cancellation stays deleted. Only Delete raises the repository's Changed event.
 */
namespace Cysaren.ServerSentinel.Persistence
{
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	using NHibernate;
	using NHibernate.Criterion;
	using NHibernate.Linq;

	using Jam.Diagnostics.Logging;

	using Cysaren.DataModel.CodeGeneration;
	using System;
	using Cysaren.DataModel;
	using Cysaren.DataModel.Interfaces;
	using Cysaren.DataModel.Sensors;
	using Cysaren.ServerSentinel.Sensors;
	using Cysaren.DataModel.Service;
	using System.Data;
	using Cysaren.DataModel.Utils;
	using Cysaren.ServerSentinel.Configuration;
	using NHibernate.Exceptions;
	using Cysaren.ExtensionMethods;
	using System.Threading;

	public class SensorDataRepository : AbstractRepository<SensorData, SensorDataRepositoryChangedEventArgs>
	{
		#region Static Fields and Constants

		/// <summary>
		/// Rows deleted per transaction; DeleteSingleSensor also logs progress every ten pages (250
		/// rows).
		/// </summary>
		private const int PAGE_SIZE = 25;

		private static readonly ILog log = LogManager.GetLogger(typeof(SensorDataRepository));
		/// <summary>
		/// The Lazy factory with default thread-safety mode builds the single instance once, on the
		/// first read of Instance.
		/// </summary>
		private static readonly Lazy<SensorDataRepository> sLazyInstance = new Lazy<SensorDataRepository>(() => new SensorDataRepository());

		#endregion

		#region Fields

		private ISessionFactory mSessionFactory;

		#endregion
		#region Properties

		private ISessionFactory SessionFactory
		{
			// Fetched from WatchConfig on first use and cached afterwards.
			get { return mSessionFactory ?? (mSessionFactory = WatchConfig.Instance.SessionFactory); }
		}

		public static SensorDataRepository Instance
		{
			get { return sLazyInstance.Value; }
		}

		#endregion
		#region Constructors and Destructors

		private SensorDataRepository()
			: base(null)
		{ }

		#endregion
		#region Methods

		protected override SensorDataRepositoryChangedEventArgs CreateEventArguments(RepositoryChangedAction pAction, IEnumerable<SensorData> pItems)
		{
			return new SensorDataRepositoryChangedEventArgs(this, pAction, pItems);
		}

		public IList<SensorData> Get(Sensor pSensor, DateTime pFromDate, DateTime pToDate)
		{
			Stopwatch lStopwatch = Stopwatch.StartNew();
			IList<SensorData> lItems = null;

			// The query runs inside the callback, so lItems is only set once PerformOperation has
			// returned.
			this.PerformOperation(lSession =>
			{
				// Adding one day to pToDate and taking Date makes the upper bound exclusive at the
				// next midnight, so asking for the same day as both bounds covers that whole day;
				// results come back newest first.
				lItems = lSession.QueryDataFor(pSensor)
								.Where(x => x.DataOrigin.Id == pSensor.Id &&
											x.CheckTime >= pFromDate.Date &&
											x.CheckTime < pToDate.AddDays(1).Date)
								.OrderBy(x => x.CheckTime).Desc
								.List();

			});

			log.DebugFormat("Read '{0}' entries in {1}", lItems.Count, lStopwatch.Elapsed);

			// The whole list is converted only when its first item implements
			// IGenerateSubClassInterface; OfType then drops any later item that does not.
			return lItems.Any() && lItems[0] is IGenerateSubClassInterface ? lItems.OfType<IGenerateSubClassInterface>().Select(i => i.GenerateInterface()).ToList() : lItems;
		}

		public IList<SensorData> Get(Sensor pSensor, int pAmount)
		{
			IList<SensorData> lItems = null;
			this.PerformOperation(lSession =>
			{
				// Returns up to pAmount of the newest readings, newest first.
				lItems = lSession.QueryDataFor(pSensor)
								.Where(x => x.DataOrigin.Id == pSensor.Id)
								.OrderBy(x => x.CheckTime).Desc
								.Take(pAmount)
								.List();
			});
			return lItems;
		}

		/// <summary>
		/// Counts how many of the newest readings share the current status. With statuses newest
		/// first A, A, A, B, A, the newest reading whose status is not A is the B, and the three
		/// readings newer than it are counted.
		/// </summary>
		public int GetCurrentStatusCount(Sensor pSensor)
		{
			SensorStatus? lLastStatus = pSensor.LastStatus;
			int lCount = 0;
			PerformOperation(lSession =>
			{
				DateTime? lFirstCheckTimeForCurrentStatus;

				var query1 = lSession.QueryDataFor(pSensor).Where(x => x.DataOrigin.Id == pSensor.Id);
				var query2 = query1.OrderBy(x => x.CheckTime).Desc;
				var query3 = query2.Select(x => x.CheckTime);

				// The sensor's cached LastStatus is preferred; without it, the current status is
				// the StatusFlag of the newest stored row, read by a subquery.
				if (lLastStatus.HasValue)
				{
					query3 = query3.Where(x => (int)x.StatusFlag != (int)lLastStatus.Value);
				}
				else
				{
					var latestStatus = QueryOver.Of<SensorData>(lSession.SessionFactory.GetDataEntityName(pSensor))
								.Where(x => x.DataOrigin.Id == pSensor.Id)
								.OrderBy(x => x.CheckTime).Desc
								.Select(x => x.StatusFlag)
								.Take(1);
					query3 = query3.WithSubquery.WhereProperty(x => x.StatusFlag).Ne(latestStatus);
				}

				// Null when every stored reading has the current status, or when there are no
				// readings.
				lFirstCheckTimeForCurrentStatus = query3.Take(1).SingleOrDefault<DateTime?>();

				IQueryOver<SensorData, SensorData> query5 = lSession.QueryDataFor(pSensor).Where(x => x.DataOrigin.Id == pSensor.Id);

				// With no differing reading, the time filter is skipped and every reading of the
				// sensor is counted.
				if (lFirstCheckTimeForCurrentStatus.HasValue)
				{
					query5 = query5.Where(x => x.CheckTime > lFirstCheckTimeForCurrentStatus);
				}

				lCount = query5.RowCount();
			});
			return lCount;
		}

		public void Purge()
		{
			// Readings with CheckTime on or before this cutoff are removed.
			DateTime lPurgeCheckTimesOlderThan = DateTime.Now.AddDays(-Settings.Database.PurgeOlderThanXDays);
			log.InfoFormat("Purgin all sensor data older than {0}.", lPurgeCheckTimesOlderThan);

			IList<Sensor> lSensors = null;
			// The sensors are loaded first; each is then purged in its own PerformOperation call,
			// so each sensor's deletions are committed separately.
			this.PerformOperation(lSession => { lSensors = lSession.Query<Sensor>().ToList(); });
			int lDeletedEntriesCount = 0;
			foreach (Sensor lSensor in lSensors)
			{
				lDeletedEntriesCount += DeleteSingleSensor(lSensor, lPurgeCheckTimesOlderThan);
			}
			log.InfoFormat("{0} sensor data entries deleted.", lDeletedEntriesCount);
		}
		public void Delete(IEnumerable<SensorData> pData)
		{
			List<SensorData> lItemsToDelete = pData.ToList();
			log.InfoFormat("Deleting '{0}' entries.", lItemsToDelete.Count);
			Stopwatch lStopwatch = Stopwatch.StartNew();

			int lDeletedCount = 0;
			int lPageSize = PAGE_SIZE;
			int lPage = 0;

			// No outer transaction, because DeleteEntries commits each page itself.
			this.PerformOperation(lSession =>
			{
				// DeleteEntries returns the size of the page it was given, so each pass advances
				// by one page; 60 items are deleted as 25, 25 and 10. Empty input skips the loop
				// but still raises Changed.
				while (lDeletedCount < lItemsToDelete.Count)
				{
					List<SensorData> lPageItems = lItemsToDelete.Skip(lPageSize * lPage).Take(lPageSize).ToList();
					lDeletedCount += DeleteEntries(lSession, lPageItems);
					lPage++;
				}
			}, pUseTransaction: false);

			log.InfoFormat("'{0}' entries deleted in '{1}'ms. ", lItemsToDelete.Count, lStopwatch.ElapsedMilliseconds);

			this.RaiseChanged(RepositoryChangedAction.Delete, lItemsToDelete);
		}
		#endregion
		#region Private Methods

		internal void DeleteItemsFromSensor(Sensor pSensor)
		{
			DeleteSingleSensor(pSensor);
		}

		/// <summary>
		/// Without a cutoff, every reading of the sensor is deleted.
		/// </summary>
		private int DeleteSingleSensor(Sensor pSensor, DateTime? pPurgeCheckTimesOlderThan = default(DateTime?), CancellationToken pCancellationToken = default(CancellationToken), IProgress<DetailedProgress> pProgress = null)
		{
			log.InfoFormat("Deleting sensor data for '{0}'.", pSensor.Name);

			Stopwatch lSw = Stopwatch.StartNew();
			int lAmount = 0;

			this.PerformOperation(lSession =>
			{
				var lQuery = lSession.QueryDataFor(pSensor).Where(x => x.DataOrigin.Id == pSensor.Id);
				if (pPurgeCheckTimesOlderThan != null)
				{
					lQuery = lQuery.Where(x => x.CheckTime <= pPurgeCheckTimesOlderThan);
				}

				int lRowCount = lQuery.RowCount();

				log.InfoFormat("{0} entries currently in repository for deletion.", lRowCount);
				if (pProgress != null)
				{
					pProgress.Report(new DetailedProgress(0, lRowCount, "Deleting {0}".FormatString(pSensor.Name)));
				}

				int lDeleted;
				do
				{
					// Checked before each page; pages already committed are not restored when
					// cancellation is thrown.
					pCancellationToken.ThrowIfCancellationRequested();

					// No offset is needed: deleted rows no longer match the query, so each pass
					// reads the next remaining page.
					IList<SensorData> lSensorData = lQuery.Take(PAGE_SIZE).List();

					lDeleted = SensorDataRepository.DeleteEntries(lSession, lSensorData);

					lAmount += lDeleted;

					if (lAmount % (PAGE_SIZE * 10) == 0)
					{
						var lPerc = (double)lAmount / (double)lRowCount;
						log.DebugFormat("Deleted {0}/{1} - {2} in {3} ", lAmount, lRowCount, lPerc, pSensor.Name);
					}

					if (pProgress != null)
					{
						pProgress.Report(new DetailedProgress(lAmount, lRowCount, null));
					}
				}
				while (lDeleted > 0);
			}, pUseTransaction: false);

			log.InfoFormat("{0} entries of '{1}' removed in {2}ms.", lAmount, pSensor.Name, lSw.ElapsedMilliseconds);
			return lAmount;
		}

		protected void PerformOperation(Action<ISession> pExecuteAction, bool pUseTransaction = true)
		{
			ExecuteWithRetry(() =>
			{
				using (ISession lSession = this.SessionFactory.OpenSession())
				{
					ITransaction lTransaction = null;
					try
					{
						if (pUseTransaction)
						{
							lTransaction = lSession.BeginTransaction(IsolationLevel.ReadCommitted);
						}

						// The callback uses this session; disposing it afterwards ends the
						// session.
						pExecuteAction(lSession);

						// Without a transaction there is nothing to commit; the finally block
						// still runs.
						if (lTransaction == null)
						{
							return; //nothing to commit
						}
						lTransaction.Commit();
					}
					finally
					{
						if (lTransaction != null)
						{
							lTransaction.Dispose();
						}
					}
				}
			});
		}

		/// <summary>
		/// Repeats the action until it completes. A HibernateException is reduced to its database
		/// exception (or inner exception) and passed with the attempt count to
		/// MySqlMitigator.CopeWithDeadlocks, which decides how handling continues; any other
		/// exception is logged and rethrown without retry.
		/// </summary>
		private static void ExecuteWithRetry(Action pAction)
		{
			int lRetries = 0;
			do
			{
				try
				{
					++lRetries;
					pAction();
					break;
				}
				catch (HibernateException lHibernateException)
				{
					Exception lSqlexception = ADOExceptionHelper.ExtractDbException(lHibernateException);
					if (lSqlexception == null) { lSqlexception = lHibernateException.InnerException ?? lHibernateException; }
					MySqlMitigator.CopeWithDeadlocks(lSqlexception, lRetries);
				}
				catch (Exception lEx)
				{
					log.Error("Could not execute.", lEx);
					throw;
				}

			}
			while (true);
		}

		/// <summary>
		/// Deletes one page of readings in its own read-committed transaction and returns how many
		/// it handled. If an item fails, the exception is logged and rethrown, and the transaction
		/// is disposed without Commit, so none of that page is committed.
		/// </summary>
		private static int DeleteEntries(ISession pSession, IList<SensorData> pItems)
		{
			int lDeleted = 0;
			using (ITransaction lTransaction = pSession.BeginTransaction(IsolationLevel.ReadCommitted))
			{
				try
				{
					foreach (SensorData lData in pItems)
					{
						long lId = lData.Id;
						long lOriginalID = -1;

						// An Id of -1 stops the page with a StaleObjectStateException.
						if (lId == lOriginalID)
						{
							throw new StaleObjectStateException(lData.GetType().ToString(), lData);
						}

						IMergeGenerator lDataWithMergedChildren;

						// Merged child rows are deleted before their parent.
						if ((lDataWithMergedChildren = lData as IMergeGenerator) != null)
						{
							lDataWithMergedChildren.DeleteEntries(pSession);
						}
						if (lData is ICompilerServiceGenerated)
						{
							// Generated types are deleted through a new instance of their base
							// type carrying the same Id.
							var lCreateClassInstance = DataOperation.InstantiateType<SensorData>(lData.GetType().BaseType);

							lCreateClassInstance.Id = lData.Id;
							pSession.Delete(lCreateClassInstance);
						}
						else if (lData is IUseLaziness)
						{
							IUseLaziness lLazy = lData as IUseLaziness;
							// A lazy item the session does not track is deleted through its
							// Downcast object instead.
							if (!pSession.Contains(lLazy)) pSession.Delete(lLazy.Downcast);
							else pSession.Delete(lData);
						}
						else
						{
							pSession.Delete(lData);
						}
						lDeleted++;
					}
					lTransaction.Commit();
				}
				catch (Exception lException)
				{
					SensorDataRepository.log.Error("Could not commit delete.", lException);
					throw;
				}
			}
			return lDeleted;
		}

		#endregion
	}
}
