#region Using Directives


#endregion

namespace Cysaren.ServerSentinel.Sensors {
    /// <summary>   Values that represent the range of downloaded files. </summary>
    public enum DownloadRange {
        /// <summary>   No filter has been set, thus download everything. </summary>
        Everything,

        /// <summary>   The filter leads to an empty result, thus download nothing. </summary>
        Nothing,

        /// <summary>   Only a part of the files match the filter - download partial. </summary>
        Partial
    }
}
