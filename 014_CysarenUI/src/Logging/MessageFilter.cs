/*
 * Message filter levels, visible to COM, each tagged with a display-name resource key; the
 * explicit values run from 0 to 2.
 */
using Jam.Properties;
using Jam.Utils;
using System.Runtime.InteropServices;

namespace Cysaren.UI.Logging
{
    [ComVisible(true)]
    [ResourceClass(typeof(Resources))]
    public enum MessageFilter
    {
        [ResourceDisplayName("MessageFilterAll")]
        All = 0,
        [ResourceDisplayName("MessageFilterWarningsErrors")]
        WarningsAndErrors = 1,
        [ResourceDisplayName("MessageFilterErrors")]
        Errors = 2,
    }
}
