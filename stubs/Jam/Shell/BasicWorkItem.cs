// Stand-in for the maker's framework, Jam.Shell.BasicWorkItem: a unit of work for a worker thread,
// which can be terminated before it runs.
namespace Jam.Shell
{
	/// <summary>
	/// A unit of work run by <see cref="DoWork"/>; <see cref="Terminate"/> marks it so that it skips
	/// its work.
	/// </summary>
	public abstract class BasicWorkItem
	{
		#region Fields

		private volatile bool m_terminated;

		#endregion

		#region Properties

		/// <summary>
		/// Whether the work item was terminated.
		/// </summary>
		public bool IsTerminated
		{
			get { return m_terminated; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Does the work (on the worker thread).
		/// </summary>
		public abstract void DoWork();

		/// <summary>
		/// Marks the work item as terminated.
		/// </summary>
		public void Terminate()
		{
			m_terminated = true;
		}

		#endregion
	}
}
