/*
 * A WPF behavior for a DevExpress GridControl that lets the user edit the SNMP OIDs held by the
 * edit object of a metadata object, which can belong to an SNMP action, an SNMP request sensor or
 * an SNMP trap sensor. Setting MetaData refills OidList, the set the grid displays. The add,
 * delete and browse commands then change the edit object's Oids collection and OidList together,
 * wrapping each change in BeginDataUpdate and EndDataUpdate. The action keeps ActionOidNode
 * objects, while the two sensors keep plain strings that are wrapped in new ActionOidNode objects
 * for display. Deleting from a sensor keeps any OID still named in its rule criteria and lists
 * those OIDs in a dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Cysaren.ExtensionMethods;
using DevExpress.Xpf.Grid;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Container;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.SNMP.Enum;
using Cysaren.UI.Commands;
using Cysaren.UI.TaskDialogs;
using System.Windows.Interactivity;
using Cysaren.ServerSentinel.Metadata;
using Condition = Cysaren.ServerSentinel.Conditions.Condition;

namespace Cysaren.ServerSentinel.SNMP
{
    public class SnmpGridBehavior : Behavior<GridControl>
    {
        /// <summary>
        /// Registered in the static constructor with OnMetaDataChanged as its change callback. A
        /// value that is none of the three metadata types gives an empty grid, and the commands
        /// then make no change to OidList.
        /// </summary>
        private static readonly DependencyProperty MetaDataProperty;
        /// <summary>
        /// Holds the OID text typed for AddRow. AddRow clears it after every add, and CanAddRow
        /// reads it.
        /// </summary>
        private static readonly DependencyProperty OidProperty;
        private static readonly DependencyProperty OpenSnmpBrowserCommandProperty;
        private static readonly DependencyProperty AddRowCommandProperty;
        private static readonly DependencyProperty DeleteSelectedRowsCommandProperty;
        /// <summary>
        /// Created once in the constructor and never replaced, so the ItemsSource set in OnAttached
        /// always refers to this same set.
        /// </summary>
        private readonly HashSet<ActionOidNode> oidList;
        public object MetaData
        {
            get
            {
                return GetValue(MetaDataProperty);
            }
            set
            {
                SetValue(MetaDataProperty, value);
            }
        }
        public string Oid
        {
            get
            {
                return (String)GetValue(OidProperty);
            }
            set
            {
                SetValue(OidProperty, value);
            }
        }
        public HashSet<ActionOidNode> OidList
        {
            get
            {
                return oidList;
            }
        }
        /// <summary>
        /// The three command setters are private because the constructor assigns each command
        /// exactly once. Bindings can only read them.
        /// </summary>
        public ICommand OpenSnmpBrowserCommand
        {
            get
            {
                return (ICommand)GetValue(OpenSnmpBrowserCommandProperty);
            }
            private set
            {
                SetValue(OpenSnmpBrowserCommandProperty, value);
            }
        }
        public ICommand AddRowCommand
        {
            get
            {
                return (ICommand)GetValue(AddRowCommandProperty);
            }
            private set
            {
                SetValue(AddRowCommandProperty, value);
            }
        }
        public ICommand DeleteSelectedRowsCommand
        {
            get
            {
                return (ICommand)GetValue(DeleteSelectedRowsCommandProperty);
            }
            private set
            {
                SetValue(DeleteSelectedRowsCommandProperty, value);
            }
        }
        /// <summary>
        /// Creates the row list the grid shows and the add, delete and browse commands.
        /// </summary>
        public SnmpGridBehavior()
        {
            oidList = new HashSet<ActionOidNode>();
            OpenSnmpBrowserCommand = new DelegateCommand(OpenSnmpBrowser);
            AddRowCommand = new DelegateCommand(AddRow, CanAddRow);
            // The delete command takes the grid's selected rows as its parameter, as a sequence of
            // objects.
            DeleteSelectedRowsCommand = new DelegateCommand<IEnumerable<Object>>(DeleteSelectedRows, CanDeleteSelectedRows);
        }
        /// <summary>
        /// The grid shows OidList; changes to it are bracketed by BeginDataUpdate and EndDataUpdate,
        /// which refresh the grid.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.ItemsSource = OidList;
        }
        /// <summary>
        /// For the action, the edit object's own ActionOidNode instances are added, so the grid
        /// rows and the stored OIDs are the same objects. For the sensors, each string gets a new
        /// wrapper node. A null MetaData or any other type leaves the list empty.
        /// </summary>
        private static void OnMetaDataChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            SnmpGridBehavior behavior;
            Object metaData;
            // Only the current MetaData is read. OidList is emptied first and then filled with its
            // OIDs, and the HashSet drops duplicate entries.
            if ((behavior = sender as SnmpGridBehavior) != null)
            {
                metaData = behavior.MetaData;
                behavior.OidList.Clear();
                if ((metaData as MetadataBase<ActionSnmp>) != null)
                {
                    MetadataBase<ActionSnmp> actionMetaData = metaData as MetadataBase<ActionSnmp>;
                    behavior.OidList.AddRange(actionMetaData.EditObject.Oids);
                }
                else if ((metaData as MetadataBase<SnmpRequestSensor>) != null)
                {
                    MetadataBase<SnmpRequestSensor> requestMetaData = metaData as MetadataBase<SnmpRequestSensor>;
                    behavior.OidList.AddRange(requestMetaData.EditObject.Oids.Select(oid => new ActionOidNode() { Oid = oid }));
                }
                else if ((metaData as MetadataBase<SnmpTrapSensor>) != null)
                {
                    MetadataBase<SnmpTrapSensor> trapMetaData = metaData as MetadataBase<SnmpTrapSensor>;
                    behavior.OidList.AddRange(trapMetaData.EditObject.Oids.Select(oid => new ActionOidNode() { Oid = oid }));
                }
            }
        }
        /// <summary>
        /// Returns false for a null or empty selection, so the delete command is disabled when no
        /// row is selected.
        /// </summary>
        private static bool CanDeleteSelectedRows(IEnumerable<Object> selectedItems)
        {
            if (selectedItems == null) return false;
            return selectedItems.IsNotEmpty();
        }
        private void DeleteSelectedRows(IEnumerable<Object> selectedItems)
        {
            // Every selected item is expected to be an ActionOidNode, and Cast throws on any other
            // type.
            List<ActionOidNode> selectedNodes = selectedItems.Cast<ActionOidNode>().ToList();
            MetadataBase<ActionSnmp> actionMetaData, snmpActionMetaData;
            MetadataBase<SnmpRequestSensor> requestMetaData = null;
            MetadataBase<SnmpTrapSensor> trapMetaData;
            TaskDialog dialog;
            // The action branch removes the selected nodes without checking any rules. It relies
            // on the grid rows being the same instances that the action's Oids holds.
            if ((actionMetaData = MetaData as MetadataBase<ActionSnmp>) != null)
            {
                snmpActionMetaData = actionMetaData;
                AssociatedObject.BeginDataUpdate();
                snmpActionMetaData.EditObject.Oids.RemoveRange(selectedNodes);
                OidList.RemoveRange(selectedNodes);
                AssociatedObject.EndDataUpdate();
            }
            else if ((requestMetaData = MetaData as MetadataBase<SnmpRequestSensor>) != null)
            {
                AssociatedObject.BeginDataUpdate();
                // The lambda removes the OID string from the sensor. RemoveUnusedOids calls it,
                // and removes the matching row from OidList, only for OIDs that no rule uses.
                IReadOnlyCollection<String> usedOids = RemoveUnusedOids(requestMetaData.EditObject.Rules, selectedNodes, oid => requestMetaData.EditObject.Oids.Remove(oid));
                AssociatedObject.EndDataUpdate();
                // The dialog appears only after EndDataUpdate, so the grid has already lost the
                // removed rows when the modal dialog opens.
                if (usedOids == null || usedOids.IsEmpty()) return;
                dialog = CreateDeleteNotificationDialog(usedOids);
                dialog.ShowDialog();
            }
            else if ((trapMetaData = MetaData as MetadataBase<SnmpTrapSensor>) != null)
            {
                AssociatedObject.BeginDataUpdate();
                IReadOnlyCollection<String> usedOids = RemoveUnusedOids(trapMetaData.EditObject.Rules, selectedNodes, oid => trapMetaData.EditObject.Oids.Remove(oid));
                AssociatedObject.EndDataUpdate();
                if (usedOids == null || usedOids.IsEmpty()) return;
                dialog = CreateDeleteNotificationDialog(usedOids);
                dialog.ShowDialog();
            }
        }
        /// <summary>
        /// Splits the nodes into two groups. Take selected nodes "1.3.6.1.2.1.1.3.0" and
        /// "1.3.6.1.2.1.1.5.0" where a rule uses only the first. The second is removed through
        /// removeOid and from OidList, and the returned list holds just the first. When every node
        /// is removed, the list is empty rather than null.
        /// </summary>
        private IReadOnlyCollection<String> RemoveUnusedOids(IEnumerable<Condition> rules, IEnumerable<ActionOidNode> nodes, Action<String> removeOid)
        {
            var usedOids = new List<String>();
            var oidsInRules = GetOidsUsedInRules(rules);
            foreach (var node in nodes)
            {
                if (!oidsInRules.Contains(node.Oid))
                {
                    removeOid(node.Oid);
                    OidList.Remove(node);
                }
                else usedOids.Add(node.Oid);
            }
            return usedOids;
        }
        private static ISet<String> GetOidsUsedInRules(IEnumerable<Condition> rules)
        {
            var oids = new HashSet<String>();
            foreach (var rule in rules)
            {
                var condition = rule;
                var criterion = condition.Criterion;
                oids.AddRange(criterion.GetUsedPropertyNames(name => name.Replace("CriterionObjectValueWithSnmpOid_", String.Empty).Replace('_', '.')));
            }
            return oids;
        }
        /// <summary>
        /// Puts each OID on its own "OID: " line. The joined lines fill the '{0}' placeholder after
        /// the resource message and a newline, and the dialog offers only an OK button.
        /// </summary>
        private static TaskDialog CreateDeleteNotificationDialog(IEnumerable<String> oids)
        {
            var builder = new StringBuilder();
            foreach (var oid in oids)
            {
                builder.AppendLine("OID: " + oid);
            }
            var dialog = new TaskDialog
            {
                Buttons = TaskDialogButtons.Ok,
                Icon = TaskDialogIcon.Information,
                Message = SnmpViewResources.Notification_Delete_Message + Environment.NewLine + "OIDs: '{0}'".FormatStringInv(builder.ToString()),
                Header = SnmpViewResources.Notification_Delete_Header,
            };
            return dialog;
        }
        /// <summary>
        /// Enables the add command only while the Oid input is neither null nor empty.
        /// </summary>
        private bool CanAddRow()
        {
            return !String.IsNullOrEmpty(Oid);
        }
        /// <summary>
        /// The action stores the same node object that the grid shows. A sensor stores the raw
        /// string, and the grid gets a separate wrapper node. If MetaData matches none of the three
        /// types, only the input is cleared.
        /// </summary>
        private void AddRow()
        {
            AssociatedObject.BeginDataUpdate();
            MetadataBase<ActionSnmp> actionMetaData;
            MetadataBase<SnmpRequestSensor> requestMetaData;
            MetadataBase<SnmpTrapSensor> trapMetaData;
            if ((actionMetaData = MetaData as MetadataBase<ActionSnmp>) != null)
            {
                var node = new ActionOidNode()
                {
                    Oid = Oid
                };
                actionMetaData.EditObject.Oids.Add(node);
                OidList.Add(node);
            }
            else if ((requestMetaData = MetaData as MetadataBase<SnmpRequestSensor>) != null)
            {
                requestMetaData.EditObject.Oids.Add(Oid);
                OidList.Add(new ActionOidNode() { Oid = Oid });
            }
            else if ((trapMetaData = MetaData as MetadataBase<SnmpTrapSensor>) != null)
            {
                trapMetaData.EditObject.Oids.Add(Oid);
                OidList.Add(new ActionOidNode() { Oid = Oid });
            }
            // Clearing the input empties the entry field and makes CanAddRow false until new text
            // is typed.
            Oid = String.Empty;
            AssociatedObject.EndDataUpdate();
        }
        /// <summary>
        /// Only the action and the request sensor can browse. A trap sensor or any other MetaData
        /// returns at once, so config is non-null past that check. The connection settings and the
        /// OIDs already stored are copied into the browser's model before the window opens.
        /// </summary>
        private void OpenSnmpBrowser()
        {
            var actionMetaData = MetaData as MetadataBase<ActionSnmp>;
            var requestMetaData = MetaData as MetadataBase<SnmpRequestSensor>;
            if (actionMetaData == null && requestMetaData == null) return;
            ISnmpConfig config = null;
            ActionSnmp action = null;
            SnmpRequestSensor requestSensor = null;
            if (actionMetaData != null)
            {
                action = actionMetaData.EditObject;
                config = action;
            }
            else if (requestMetaData != null)
            {
                requestSensor = requestMetaData.EditObject;
                config = requestSensor;
            }
            SnmpBrowserWindow window = new SnmpBrowserWindow();
            SnmpBrowserWindowModel model;
            IEnumerable<OidNode> persistedNodes = null;
            if (action != null)
            {
                // This Select is lazy. It is enumerated when the model's PersistedNodes.AddRange
                // runs, and each existing OID becomes a node with a null second argument.
                persistedNodes = action.Oids.Select(node => new OidNode(node.Oid, null));
            }
            else if (requestSensor != null)
            {
                persistedNodes = requestSensor.Oids.Select(oid => new OidNode(oid, null));
            }
            model = (SnmpBrowserWindowModel)window.DataContext;
            model.IpAdress = config.IP;
            model.Port = config.Port;
            model.Version = config.SnmpVersion;
            model.Community = config.Community;
            model.PersistedNodes.AddRange(persistedNodes);
            // Credentials are copied only for SNMP version 3. Other versions get only the
            // community string.
            if (config.SnmpVersion == SnmpProtocolVersion.Version3) {
                model.Credential = config.Credential;
            }
            // The walk starts before ShowDialog, so it is already running when the modal window
            // opens.
            model.StartWalkCommand.Execute(null);
            var result = window.ShowDialog();
            // ShowDialog returns a nullable bool and only true adds anything. Cancelling or
            // closing the window leaves both collections unchanged.
            if (result == true)
            {
                AssociatedObject.BeginDataUpdate();
                if (action != null)
                {
                    // For the action, Name and the string form of Data are copied from each picked
                    // browser node along with its Oid.
                    List<ActionOidNode> selectedNodes = model.SelectedItemsBookkeeping.Select(node => new ActionOidNode() { Oid = node.Oid, Name = node.Name, Data = node.Data.ToString() }).ToList();
                    action.Oids.AddRange(selectedNodes);
                    OidList.AddRange(selectedNodes);
                }
                else
                {
                    // For the request sensor, only the Oid string of each picked browser node is
                    // kept, and the grid gets new wrapper nodes for them.
                    List<String> selectedOids = model.SelectedItemsBookkeeping.Select(node => node.Oid).ToList();
                    requestSensor.Oids.AddRange(selectedOids);
                    OidList.AddRange(selectedOids.Select(oid => new ActionOidNode() { Oid = oid }));
                }
                AssociatedObject.EndDataUpdate();
            }
        }
        /// <summary>
        /// Registers the five dependency properties under their CLR property names so bindings can
        /// find them. Only MetaData has a change callback. The other four are plain value stores
        /// read and written through GetValue and SetValue.
        /// </summary>
        static SnmpGridBehavior()
        {
            OpenSnmpBrowserCommandProperty = DependencyProperty.Register("OpenSnmpBrowserCommand", typeof(ICommand), typeof(SnmpGridBehavior));
            AddRowCommandProperty = DependencyProperty.Register("AddRowCommand", typeof(ICommand), typeof(SnmpGridBehavior));
            DeleteSelectedRowsCommandProperty = DependencyProperty.Register("DeleteSelectedRowsCommand", typeof(ICommand), typeof(SnmpGridBehavior));
            MetaDataProperty = DependencyProperty.Register("MetaData", typeof(object), typeof(SnmpGridBehavior), new PropertyMetadata(OnMetaDataChanged));
            OidProperty = DependencyProperty.Register("Oid", typeof(string), typeof(SnmpGridBehavior));
        }
    }
}
