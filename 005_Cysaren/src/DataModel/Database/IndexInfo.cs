/*
 * Describes a database index as plain data: a name, its table, ordered key columns each with a
 * sort direction, optional included columns and a clustered flag. The shortest constructor derives
 * the name from the table and key columns.
 */
namespace Cysaren.DataModel.Database
{
  using System.Collections.Generic;
  using System.Text;

  public enum IndexSort
  {
    Ascending,
    Descending,
  }

  public class IndexColumn
  {
    private string name;

    private IndexSort sort;

    public string Name { get => name; set => name = value; }

    public IndexSort Sort { get => sort; set => sort = value; }

    public IndexColumn( string pName, IndexSort pSort )
    {
      Name = pName;
      Sort = pSort;
    }
  }

  public class IndexInfo
  {
    private string name;

    private string table;

    private List<IndexColumn> columns;

    private List<IndexColumn> includeColumns;

    private bool clustered;

    /// <summary>
    /// Joins table and columns with underscores and writes the enum name of each sort, so table Log
    /// with Time descending and ID ascending gives Log_Time_Descending_ID_Ascending. The column
    /// list must not be null, as it is iterated.
    /// </summary>
    private static string BuildIndexName( string pTable, List<IndexColumn> pColumns )
    {
      var indexName = new StringBuilder(pTable);
      foreach ( var column in pColumns )
      {
        indexName.AppendFormat( "_{0}_{1}", column.Name, column.Sort );
      }

      return indexName.ToString();
    }

    /// <summary>
    /// A generated name always comes with a non-clustered index.
    /// </summary>
    public IndexInfo( string pTable, List<IndexColumn> pColumns, List<IndexColumn> pIncludeColumns )
      : this( BuildIndexName(pTable, pColumns), pTable, pColumns, pIncludeColumns, false )
    {
    }

    public IndexInfo( string pName, string pTable, List<IndexColumn> pColumns, 
             List<IndexColumn> pIncludeColumns, bool pClustered )
    {
      Name = pName;
      Table = pTable;
      Columns = pColumns;
      IncludeColumns = pIncludeColumns;
      Clustered = pClustered;
    }

    /// <summary>
    /// Leaves IncludeColumns null rather than empty.
    /// </summary>
    public IndexInfo( string pName, string pTable, List<IndexColumn> pColumns )
      : this( pName, pTable, pColumns, null, false )
    { }

    public string Name { get => name; set => name = value; }

    public string Table { get => table; set => table = value; }

    public List<IndexColumn> Columns { get => columns; set => columns = value; }

    public List<IndexColumn> IncludeColumns { get => includeColumns; set => includeColumns = value; }


    public bool Clustered { get => clustered; set => clustered = value; }
  }
}
