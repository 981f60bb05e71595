/*
 * An ObjectListView column extended with four settable flags for other code to read; this class
 * only stores them, with grouping and sorting enabled and locking and the status flag icon
 * disabled by default.
 */
namespace Cysaren.DataModel.ListView {
  public class SentinelListViewColumn : BrightIdeasSoftware.OLVColumn {
    #region Declarations
    private bool  __AllowGrouping = true;
    private bool  __AllowLocking = false;
    private bool  __AllowSorting = true;
    private bool  __StatusFlagIcon = false;
    #endregion // Declarations

    #region Properties
    public  bool  AllowGrouping
      {get {return __AllowGrouping;} set {__AllowGrouping = value;}}

    public  bool  AllowLocking
      {get {return __AllowLocking;} set {__AllowLocking = value;}}

    public  bool  AllowSorting
      {get {return __AllowSorting;} set {__AllowSorting = value;}}

    public  bool  StatusFlagIcon
      {get {return __StatusFlagIcon;} set {__StatusFlagIcon = value;}}
    #endregion // Properties
  }
}
