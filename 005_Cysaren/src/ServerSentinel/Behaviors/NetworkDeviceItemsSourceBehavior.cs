/*
 * When attached to a DevExpress ComboBoxEdit, fills it with network computer names. It first
 * enumerates computers, then adds the local machine's name to NetworkBrowser.NetworkComputers.
 * Finally it lowercases and alphabetically sorts every name into the editor's items.
 */
#region Using Directives
using Cysaren;
using Cysaren.ExtensionMethods;
using Jam.Net;

using DevExpress.Xpf.Editors;

using System;
using System.Linq;
using System.Windows.Interactivity;
#endregion

namespace Cysaren.ServerSentinel.Behaviors
{
    public class NetworkDeviceItemsSourceBehavior : Behavior<ComboBoxEdit>
    {
        #region Overrides

        protected override void OnAttached()
        {
            NetworkBrowser.EnumerateNetworkComputers(null);
            // Adds the value GetFromSystemEnvironment returns for the key "MachineName".
            NetworkBrowser.NetworkComputers.Add(nameof(Environment.MachineName).GetFromSystemEnvironment());

            // ToList makes a snapshot, so later changes to NetworkComputers do not reach the
            // editor.
            AssociatedObject.ItemsSource = NetworkBrowser.NetworkComputers.Select(i => i.ToLowerInvariant()).OrderBy(i => i).ToList();
        }

        #endregion
    }
}
