namespace Cysaren.ServerSentinel.GUI.NotificationService
{
	/// <summary>
	/// Lets a running operation update and finish its progress display.
	/// </summary>
	public interface IProgressController
	{
		string Description { get; set; }
		bool IsIndeterminate { get; set; }
		double Maximum { get; set; }
		double Value { get; set; }

		/// <summary>
		/// Completes this progress template
		/// </summary>
		void Complete();
	}
}
