/*
 * Collects filter conditions and an optional interval into an event query builder, then turns them
 * into a WQL event query that the session observes in the background. Where and Within only shape
 * the builder, and Start reads it to create the query. Start and Stop share a cancellation source
 * and a task field. Stop cancels the source, and the next Start makes a new one, so a query can be
 * restarted.
 */
using System;
using System.Linq.Expressions;
using System.Management;
using System.Threading;
using System.Threading.Tasks;

namespace Cysaren.ServerSentinel.Management
{
	public class EventQuery<TEvent> : BaseQuery, IEventQuery<TEvent>, IDisposable
		where TEvent : WmiWrapperEventBase
	{
		internal EventQuery(WmiSession pSession) : base(pSession) { this.qc = new EventQueryCreator<TEvent>(); }

		public bool IsDisposed { get { return this.disposed; } }

		~EventQuery() { this.Dispose(pDisposing: false); }

		public void Dispose()
		{
			this.Dispose(pDisposing: true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Only the explicit Dispose path cancels and releases the token source. The finalizer path
		/// just sets the flag.
		/// </summary>
		protected virtual void Dispose(bool pDisposing)
		{
			if (!this.disposed && pDisposing && this.cts != null)
			{
				this.cts.Cancel();
				this.cts.Dispose();
				this.cts = null;
			}
			this.disposed = true;
		}

		public IEventQuery<TEvent> Start(Action<WmiWrapperBase> pOnEvent, Action<Exception> pOnError)
		{
			if (pOnEvent == null) throw new ArgumentNullException(nameof(pOnEvent));
			if (pOnError == null) throw new ArgumentNullException(nameof(pOnError));
			// A non-null task means the query is running. Stop clears it, so the same instance can
			// be started again.
			if (this.task != null) throw new InvalidOperationException("Event query already started.");

			// A source is created on first start and again after a Stop has cancelled it.
			if (this.cts == null || this.cts.IsCancellationRequested) this.cts = new CancellationTokenSource();

			CancellationToken ct = this.cts.Token;

			// The query is built here, so conditions added after Start take effect only on a later
			// Start.
			WqlEventQuery q = this.qc.CreateQuery();
			this.task = this.Session.ObserveEventsAsync<TEvent>(q, pOnEvent, pOnError, ct, EventMode.SemiSynchronous);

			return this;
		}

		public IEventQuery<TEvent> Stop()
		{
			// The cancelled source is replaced on the next Start; Stop also throws
			// NullReferenceException if Start was never called.
			this.cts.Cancel();
			// The observing task is not awaited, so events may still arrive briefly after Stop
			// returns.
			this.task = null;
			return this;
		}

		public IEventQuery<TEvent> Where(Expression<Func<TEvent, bool>> pExpression)
		{
			if (pExpression == null) throw new ArgumentNullException(nameof(pExpression));

			this.qc.AddCondition(pExpression);
			return this;
		}

		public IEventQuery<TEvent> Where<TTarget>(Expression<Func<TEvent, object>> pEventPropertyExpression,
			Expression<Func<TTarget, bool>> pTargetPropertyExpression)
		{
			if (pEventPropertyExpression == null) throw new ArgumentNullException(nameof(pEventPropertyExpression));
			if (pTargetPropertyExpression == null) throw new ArgumentNullException(nameof(pTargetPropertyExpression));

			this.qc.AddCondition<TTarget>(pEventPropertyExpression, pTargetPropertyExpression);

			return this;
		}

		public IEventQuery<TEvent> Within(int pInterval)
		{
			Nullable<int> w = this.qc.WithinInterval;
			// The interval can be set only once per instance. A second call throws even if it
			// passes the same value.
			if (w.HasValue) throw new InvalidOperationException("Interval for event query already defined.");

			this.qc.WithinInterval = new Nullable<int>(pInterval);

			return this;
		}


		private readonly EventQueryCreator<TEvent> qc;
		private bool disposed;
		private CancellationTokenSource cts;
		private Task task;
	}
}
