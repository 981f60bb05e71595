/*
 * Defines a partial WPF window class with an empty parameterless constructor.
 */
namespace Cysaren.UI.Controls
{
    /// <summary>
    /// DesktopPopUpBase
    /// </summary>
    public partial class DesktopPopUpBase : System.Windows.Window
    {
        
        #region Constructors
        
        /// <summary>
        /// The body adds no setup of its own.
        /// </summary>
        public DesktopPopUpBase()
        {
        }
        
        #endregion
    }
}
