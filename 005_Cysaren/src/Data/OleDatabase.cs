/*
 * Shows the OLE DB Data Link dialog filled in from the given connection string, and returns the
 * connection string as it stands after the dialog.
 */
using ADODB;

namespace Cysaren.Data
{
  public static class OleDatabase
  {
    public static string PromptDataSource(string pConnectionString)
    {
      ADODB.Connection conn = new ADODB.ConnectionClass();
      conn.ConnectionString = pConnectionString;

      object conn2 = conn;

      MSDASC.DataLinks lnk = new MSDASC.DataLinksClass();
      lnk.PromptEdit(ref conn2);

      return conn.ConnectionString;
    }
  }
}
