namespace Cysaren.ServerSentinel.Model
{
  /// <summary>
  /// exception carries the failure of the current item and is null when none occurred.
  /// </summary>
  public delegate void ProgressDelegate(int itemsProcessed, int totalItems, System.Exception exception);

  /// <summary>
  /// State a queued database operation reports after it has run.
  /// </summary>
  public enum State
  {
    Undefined,
    Completed
  }
}
