/*
 * Defines a library type that takes all of its behaviour from LibraryBase.
 */
using Cysaren.ServerSentinel.Configuration;

namespace Cysaren.ServerSentinel
{
    public class HarddiskLibrary : LibraryBase
    {
        #region Construction


        /// <summary>
        /// Runs only the base parameterless constructor.
        /// </summary>
        public HarddiskLibrary()
        {
        }


        #endregion //Construction
    }
}
