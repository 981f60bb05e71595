/*
 * Selectable load sizes, each tagged with a display-name resource key through ResourceDisplayName;
 * Full holds -1, while the other members hold positive values from 1000 to 50000.
 */
using Jam.Properties;
using Jam.Utils;

namespace Cysaren.UI.Logging
{
    [ResourceClass(typeof(Resources))]
    public enum LogLoadSize
    {
        [ResourceDisplayName("LogLoadSizeVerySmall")]
        VerySmall = 1000,
        [ResourceDisplayName("LogLoadSizeSmall")]
        Small = 2500,
        [ResourceDisplayName("LogLoadSizeMedium")]
        Medium = 25000,
        [ResourceDisplayName("LogLoadSizeLarge")]
        Large = 50000,
        [ResourceDisplayName("LogLoadSizeFull")]
        Full = -1
    }
}
