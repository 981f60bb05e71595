/*
 * Saves one notification item in its own read-committed transaction, but only while the
 * NotificationItem table holds fewer than 256 rows. Otherwise the item is not written and the
 * operation still reports Completed.
 */
namespace Cysaren.DataModel.Database
{
  using System;
  using System.Data;
  using System.Globalization;
  using Jam.Diagnostics.Logging;
  using ServerSentinel.Model;
  using Management;
  using NHibernate;

  public class DatabaseOperationOnNotificationItem : DatabaseOperation
  {
    private static readonly ILog log = LogManager.GetLogger( typeof( DatabaseOperationOnNotificationItem ) );
    private readonly NotificationItem item;

    public DatabaseOperationOnNotificationItem( NotificationItem pItem )
    {
      if ( pItem == null )
      {
        throw new ArgumentNullException( "pItem" );
      }
      item = pItem;
    }

    public override State PerformOperation( ISession pSession )
    {
      long nextHiLoNumber = 256; //! Hard coded
      using ( var command = pSession.Connection.CreateCommand() )
      {
        command.CommandText = "select count(ID) from NotificationItem";
        // The count query replaces the initial 256, so the check below uses the live row count;
        // the scalar is turned into text and parsed back to a long.
        nextHiLoNumber = long.Parse( command.ExecuteScalar().ToString(), CultureInfo.CurrentCulture );
      }
      // For example, 255 rows lets the save run, while 256 or more skips it.
      if ( nextHiLoNumber < 256 )
      {
        using ( var transaction = pSession.BeginTransaction( IsolationLevel.ReadCommitted ) )
        {
          try
          {
            pSession.Save( item );
            transaction.Commit();
          }
          catch ( ADOException ex )
          {
            log.Error( "Failed to save an action log: " + ex.Message, null );
            ConfiguredObjects.EnsureRollback( transaction );
            throw;
          }
        }
      }
      return State.Completed;
    }
  }
}
