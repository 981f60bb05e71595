/*
 * Base for save operations that carry one identifiable item and, optionally, a dictionary of items
 * keyed by long; subclasses supply PerformOperation and read both through the protected
 * properties.
 */
namespace Cysaren.DataModel.Database
{
  using System.Collections.Generic;
  using ServerSentinel;
  using ServerSentinel.Model;

  public abstract class DatabaseOperationSaveItem<T> : DatabaseOperation
    where T : IIdentifiable
  {
    private readonly T item;
    private readonly IDictionary<long, T> dictionary;

    protected T Item
    {
      get { return item; }
    }

    protected IDictionary<long, T> Dictionary
    {
      get { return dictionary; }
    }

    /// <summary>
    /// Leaves Dictionary null, so subclasses must handle its absence.
    /// </summary>
    public DatabaseOperationSaveItem( T pItem )
      : this( pItem, null )
    { }

    public DatabaseOperationSaveItem( T pItem, IDictionary<long, T> pDictionary )
    {
      item = pItem;
      dictionary = pDictionary;
    }
  }
}
