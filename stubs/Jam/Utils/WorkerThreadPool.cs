// Stand-in for the maker's framework, Jam.Shell.WorkerThreadPool (the callers import it from
// Jam.Shell): a pool of worker threads for queued work items, sized between MinWorkerThreads and
// MaxWorkerThreads.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Jam.Shell
{
	/// <summary>
	/// Runs queued work items on its own worker threads. Processing is on from the start;
	/// <see cref="TerminateProcessing"/> ends it and <see cref="StartProcessing"/> resumes it.
	/// </summary>
	public sealed class WorkerThreadPool
	{
		private static readonly Lazy<WorkerThreadPool> cInstance = new Lazy<WorkerThreadPool>(() => new WorkerThreadPool());

		private readonly object mLock = new object();
		private readonly LinkedList<KeyValuePair<WaitCallback, object>> mQueue = new LinkedList<KeyValuePair<WaitCallback, object>>();
		private readonly List<Worker> mWorkers = new List<Worker>();
		private bool mProcessing = true;

		private WorkerThreadPool()
		{
			MinWorkerThreads = 1;
			MaxWorkerThreads = Math.Max(4, Environment.ProcessorCount * 2);
			MaxIdleTime = 60 * 1000;
			MaxBusyTime = Timeout.Infinite;
			MaxCpuUsage = 100;
			InitializesCOM = InstanceInitializesCOM;
		}

		#region Instance

		/// <summary>
		/// Whether the workers of <see cref="Instance"/> enter a COM apartment (STA) before they run work;
		/// set it before <see cref="Instance"/> is first used.
		/// </summary>
		public static bool InstanceInitializesCOM { get; set; } = true;

		/// <summary>
		/// The pool of the process.
		/// </summary>
		public static WorkerThreadPool Instance
		{
			get { return cInstance.Value; }
		}

		private bool InitializesCOM { get; set; }

		#endregion

		#region Settings

		/// <summary>Milliseconds a work item may run before its worker counts as hung and is replaced (Timeout.Infinite: no limit).</summary>
		public int MaxBusyTime { get; set; }

		/// <summary>The most worker threads.</summary>
		public int MaxWorkerThreads { get; set; }

		/// <summary>The fewest worker threads kept while processing.</summary>
		public int MinWorkerThreads { get; set; }

		/// <summary>Milliseconds a worker above <see cref="MinWorkerThreads"/> waits idle before it ends.</summary>
		public int MaxIdleTime { get; set; }

		/// <summary>With <see cref="QueryCpuUsage"/>: the CPU use of the process (percent of all cores) above which no further worker starts.</summary>
		public int MaxCpuUsage { get; set; }

		/// <summary>Whether the CPU use of the process limits the start of workers.</summary>
		public bool QueryCpuUsage { get; set; }

		/// <summary>Whether the item queued last runs first.</summary>
		public bool UseLIFO { get; set; }

		#endregion

		#region State

		/// <summary>The number of items waiting.</summary>
		public int QueueLength
		{
			get { lock (mLock) return mQueue.Count; }
		}

		/// <summary>The number of items waiting or running.</summary>
		public int WorkItemsCount
		{
			get
			{
				lock (mLock)
				{
					int lRunning = 0;
					foreach (Worker lWorker in mWorkers)
						if (lWorker.IsBusy)
							lRunning++;
					return mQueue.Count + lRunning;
				}
			}
		}

		#endregion

		#region Work

		/// <summary>
		/// Queues <paramref name="pCallback"/> (called with null).
		/// </summary>
		/// <returns>false when processing has been terminated.</returns>
		public bool QueueUserWorkItem(WaitCallback pCallback)
		{
			return QueueUserWorkItem(pCallback, null);
		}

		/// <summary>
		/// Queues <paramref name="pCallback"/>, to be called with <paramref name="pState"/>.
		/// </summary>
		/// <returns>false when processing has been terminated.</returns>
		public bool QueueUserWorkItem(WaitCallback pCallback, object pState)
		{
			if (pCallback == null)
				throw new ArgumentNullException(nameof(pCallback));
			lock (mLock)
			{
				if (!mProcessing)
					return false;
				mQueue.AddLast(new KeyValuePair<WaitCallback, object>(pCallback, pState));
				ReplaceHungWorkers();
				int lIdle = 0;
				foreach (Worker lWorker in mWorkers)
					if (!lWorker.IsBusy)
						lIdle++;
				if (lIdle < mQueue.Count && mWorkers.Count < MaxWorkerThreads && CpuAllowsWorker())
					mWorkers.Add(new Worker(this));
				Monitor.PulseAll(mLock);
				return true;
			}
		}

		/// <summary>
		/// Resumes processing and starts <see cref="MinWorkerThreads"/> workers.
		/// </summary>
		public void StartProcessing()
		{
			lock (mLock)
			{
				mProcessing = true;
				while (mWorkers.Count < MinWorkerThreads)
					mWorkers.Add(new Worker(this));
				Monitor.PulseAll(mLock);
			}
		}

		/// <summary>
		/// Ends processing: no further items are taken and the waiting ones are dropped. The running items
		/// finish, unless <paramref name="pForce"/> is true, which aborts them.
		/// </summary>
		public void TerminateProcessing(bool pForce)
		{
			List<Worker> lWorkers;
			lock (mLock)
			{
				mProcessing = false;
				mQueue.Clear();
				lWorkers = new List<Worker>(mWorkers);
				Monitor.PulseAll(mLock);
			}
			if (pForce)
				foreach (Worker lWorker in lWorkers)
					lWorker.Abort();
		}

		/// <summary>
		/// Waits up to <paramref name="pMilliseconds"/> until all workers have ended.
		/// </summary>
		/// <returns>Whether they have.</returns>
		public bool WaitFinish(int pMilliseconds)
		{
			Stopwatch lWatch = Stopwatch.StartNew();
			lock (mLock)
			{
				while (mWorkers.Count > 0)
				{
					int lLeft = pMilliseconds == Timeout.Infinite ? Timeout.Infinite : pMilliseconds - (int)lWatch.ElapsedMilliseconds;
					if (pMilliseconds != Timeout.Infinite && lLeft <= 0)
						return false;
					Monitor.Wait(mLock, lLeft);
				}
				return true;
			}
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Gives up workers whose item has run longer than <see cref="MaxBusyTime"/> (they end after it); called under the lock.
		/// </summary>
		private void ReplaceHungWorkers()
		{
			if (MaxBusyTime == Timeout.Infinite || MaxBusyTime <= 0)
				return;
			mWorkers.RemoveAll(w => w.BusyMilliseconds > MaxBusyTime);
		}

		private TimeSpan mLastCpuTime;
		private Stopwatch mCpuWatch;

		/// <summary>
		/// Whether the CPU use of the process since the last query allows one more worker.
		/// </summary>
		private bool CpuAllowsWorker()
		{
			if (!QueryCpuUsage || MaxCpuUsage >= 100)
				return true;
			TimeSpan lCpuTime;
			using (Process lProcess = Process.GetCurrentProcess())
				lCpuTime = lProcess.TotalProcessorTime;
			if (mCpuWatch == null)
			{
				mCpuWatch = Stopwatch.StartNew();
				mLastCpuTime = lCpuTime;
				return true;
			}
			double lElapsed = mCpuWatch.Elapsed.TotalMilliseconds * Environment.ProcessorCount;
			double lUsage = lElapsed <= 0 ? 0 : (lCpuTime - mLastCpuTime).TotalMilliseconds * 100 / lElapsed;
			mCpuWatch.Restart();
			mLastCpuTime = lCpuTime;
			return lUsage <= MaxCpuUsage;
		}

		/// <summary>
		/// Takes the next item, waiting while the queue is empty; null when the worker is to end. Called under the lock.
		/// </summary>
		private KeyValuePair<WaitCallback, object>? Take(Worker pWorker)
		{
			while (true)
			{
				if (!mProcessing || !mWorkers.Contains(pWorker))
					return null;
				if (mQueue.Count > 0)
				{
					LinkedListNode<KeyValuePair<WaitCallback, object>> lNode = UseLIFO ? mQueue.Last : mQueue.First;
					mQueue.Remove(lNode);
					return lNode.Value;
				}
				if (!Monitor.Wait(mLock, MaxIdleTime) && mWorkers.Count > MinWorkerThreads && mQueue.Count == 0)
					return null;
			}
		}

		private void Ended(Worker pWorker)
		{
			lock (mLock)
			{
				mWorkers.Remove(pWorker);
				Monitor.PulseAll(mLock);
			}
		}

		#endregion

		#region Worker

		/// <summary>
		/// One worker thread.
		/// </summary>
		private sealed class Worker
		{
			private readonly WorkerThreadPool mPool;
			private readonly Thread mThread;
			private readonly Stopwatch mBusy = new Stopwatch();

			internal Worker(WorkerThreadPool pPool)
			{
				mPool = pPool;
				mThread = new Thread(Run) { IsBackground = true, Name = "WorkerThreadPool worker" };
				if (pPool.InitializesCOM)
					mThread.SetApartmentState(ApartmentState.STA);
				mThread.Start();
			}

			internal bool IsBusy
			{
				get { return mBusy.IsRunning; }
			}

			internal long BusyMilliseconds
			{
				get { return mBusy.IsRunning ? mBusy.ElapsedMilliseconds : 0; }
			}

			internal void Abort()
			{
				try
				{
					mThread.Abort();
				}
				catch (PlatformNotSupportedException)
				{
					// The thread then ends after its current item.
				}
			}

			private void Run()
			{
				try
				{
					while (true)
					{
						KeyValuePair<WaitCallback, object>? lItem;
						lock (mPool.mLock)
							lItem = mPool.Take(this);
						if (lItem == null)
							return;
						mBusy.Restart();
						try
						{
							lItem.Value.Key(lItem.Value.Value);
						}
						catch (ThreadAbortException)
						{
							throw;
						}
						catch (Exception lException)
						{
							Trace.TraceError("A work item of the WorkerThreadPool failed: {0}", lException);
						}
						finally
						{
							mBusy.Reset();
						}
					}
				}
				finally
				{
					mPool.Ended(this);
				}
			}
		}

		#endregion
	}
}
