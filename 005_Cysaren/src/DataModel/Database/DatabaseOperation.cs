namespace Cysaren.DataModel.Database
{
  using System;
  using NHibernate;
  using NHibernate.Cfg;
  using NHibernate.Tool.hbm2ddl;
  using ServerSentinel.Model;

  /// <summary>
  /// Base for queued work run against an NHibernate session. OperationCompleted may be null and is
  /// not invoked by this class.
  /// </summary>
  public abstract class DatabaseOperation
  {
    private Action operationCompleted;

    /// <summary>
    /// Delivers the action request to the data base
    /// </summary>
    /// <param name="pSession">The given session</param>
    /// <returns>The state of the operation</returns>
    public abstract State PerformOperation( ISession pSession );

    /// <summary>
    /// The action to call when the operation is compete
    /// </summary>
    public Action OperationCompleted
    {
      get { return operationCompleted; }
      set { operationCompleted = value; }
    }
  }
}
