/*
 * A view model for a window that browses an SNMP agent. It walks the agent's OID tree from a
 * starting OID, names the results from the loaded MIB repository, and shows them both as a tree
 * and as a grid that the tree can filter. SelectedItems holds the grid's current selection, and a
 * bookkeeping set mirrors it so that selections survive when filtering swaps the grid list. A walk
 * runs asynchronously, with progress reports and a cancellation source that exists only while the
 * walk is running.
 */
namespace Cysaren.ServerSentinel.SNMP {
    using Jam.Collections;
    using Jam.Diagnostics.Logging;
    using Cysaren.ExtensionMethods;
    using Jam.Observables;
    using Cysaren.ServerSentinel.Container;
    using Cysaren.ServerSentinel.General;
    using Cysaren.ServerSentinel.Sensors;
    using Cysaren.ServerSentinel.SNMP.Adapter;
    using Cysaren.ServerSentinel.SNMP.Enum;
    using Cysaren.ServerSentinel.SNMP.MIB;
    using Cysaren.UI.Commands;
    using DevExpress.Xpf.Grid;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;

    public class SnmpBrowserWindowModel : ObservableObject {
        private const string RootOid = "1.3.6.1";

        private static readonly ILog Log = LogManager.GetLogger(typeof(SnmpBrowserWindowModel));
        /// <summary>
        /// Backs ProgressCount, which raises its own change notification instead of using the
        /// GetValue/SetValue store.
        /// </summary>
        private int progressCount;

        private readonly MibRepository mibRepository;
        private string community;

        public string IpAdress {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public int Port {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public string Community {
            get { return community; }
            set { community = value; }
        }

        public string Oid {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        private SnmpV3Credential credential;
        public SnmpV3Credential Credential {
            get { return credential; }
            set { credential = value; }
        }

        public SnmpProtocolVersion Version {
            get { return GetValue<SnmpProtocolVersion>(); }
            set { SetValue(value); }
        }

        public OidTree OidTreeList {
            get { return GetValue<OidTree>(); }
            private set { SetValue(value); }
        }

        public IList<OidNode> OidGridList {
            get { return GetValue<IList<OidNode>>(); }
            private set { SetValue(value); }
        }

        /// <summary>
        /// After each walk, any returned node that this set contains (by OidNode equality) is added
        /// to SelectedItems.
        /// </summary>
        private readonly ISet<OidNode> persistedNodes;
        public ISet<OidNode> PersistedNodes => persistedNodes;

        /// <summary>
        /// Every Add and Remove on this collection is copied into SelectedItemsBookkeeping by
        /// OnSelectedItemsChanged.
        /// </summary>
        private readonly ObservableCollectionEx<OidNode> selectedItems;
        public ObservableCollectionEx<OidNode> SelectedItems => selectedItems;

        /// <summary>
        /// All nodes from the last walk; OidGridList is the subset that the grid currently shows.
        /// </summary>
        private IList<OidNode> oidNodes;
        public IList<OidNode> OidNodes {
            get { return oidNodes; }
            private set { oidNodes = value; }
        }

        /// <summary>
        /// Remembers selected nodes even when a filter has removed them from the grid, so
        /// FilterByTreeNode can restore them later.
        /// </summary>
        private readonly ISet<OidNode> selectedItemsBookkeeping;
        public ISet<OidNode> SelectedItemsBookkeeping => selectedItemsBookkeeping;

        /// <summary>
        /// Created only after the SNMP settings pass validation, then disposed and set to null when
        /// the walk ends, so it is non-null only while WalkAsync runs.
        /// </summary>
        private CancellationTokenSource cancelTokenSource;
        public CancellationTokenSource CancelTokenSource {
            get { return cancelTokenSource; }
            private set { cancelTokenSource = value; }
        }

        public bool IsLoading {
            get { return GetValue<bool>(); }
            private set { SetValue(value); }
        }

        public int ProgressCount {
            get { return progressCount; }
            private set {
                progressCount = value;
                OnPropertyChanged(() => ProgressCount);
            }
        }

        private ISnmpAdapter snmpAdapter;
        public ISnmpAdapter SnmpAdapter {
            get { return snmpAdapter; }
            set { snmpAdapter = value; }
        }

        private IAsyncCommand startWalkCommand;
        public IAsyncCommand StartWalkCommand {
            get { return startWalkCommand; }
            private set { startWalkCommand = value; }
        }

        private ICommand closeCommand;
        public ICommand CloseCommand {
            get { return closeCommand; }
            private set { closeCommand = value; }
        }

        private ICommand cancelCommand;
        public ICommand CancelCommand {
            get { return cancelCommand; }
            private set { cancelCommand = value; }
        }

        private ICommand manageMibsCommand;
        public ICommand ManageMibsCommand {
            get { return manageMibsCommand; }
            private set { manageMibsCommand = value; }
        }

        private ICommand filterCommand;
        public ICommand FilterCommand {
            get { return filterCommand; }
            private set { filterCommand = value; }
        }

        private readonly ICommand selectItemCommand;
        public ICommand SelectItemCommand => selectItemCommand;

        private readonly ICommand selectionChangedCommand;
        public ICommand SelectionChangedCommand => selectionChangedCommand;

        /// <summary>
        /// Starts at the root of the internet subtree with the MIB repository the library has
        /// loaded, with no nodes, no selection and the commands the window binds to.
        /// </summary>
        public SnmpBrowserWindowModel() {
            mibRepository = NetworkLibrary.LoadedMibRepository;
            persistedNodes = new HashSet<OidNode>();
            selectedItemsBookkeeping = new HashSet<OidNode>();
            selectedItems = new ObservableCollectionEx<OidNode>();
            selectedItems.CollectionChanged += OnSelectedItemsChanged;
            OidNodes = new List<OidNode>();
            OidGridList = new List<OidNode>();
            Oid = RootOid;

            StartWalkCommand = new AsyncDelegateCommand(StartWalkAsync, CanStartWalk);
            CloseCommand = new DelegateCommand(Close);
            CancelCommand = new DelegateCommand(Cancel, CanCancel);
            ManageMibsCommand = new DelegateCommand(ManageMibs);
            FilterCommand = new DelegateCommand<OidTreeNode>(FilterByTreeNode);
            selectItemCommand = new DelegateCommand<OidNode>(SelectItem);
            selectionChangedCommand = new DelegateCommand<GridSelectionChangedEventArgs>(OnSelectionChanged);
        }

        /// <summary>
        /// If the walk ends by throwing OperationCanceledException, StartWalkAsync catches it and
        /// shows no message.
        /// </summary>
        private void Cancel() {
            if (CancelTokenSource != null) {
                CancelTokenSource.Cancel();
            }
        }

        /// <summary>
        /// False outside a walk and after cancellation has been requested once, so a single request
        /// per walk is enough.
        /// </summary>
        private bool CanCancel() {
            return CancelTokenSource != null && !CancelTokenSource.Token.IsCancellationRequested;
        }

        /// <summary>
        /// Toggles the node in the selection; the change handler updates the bookkeeping set either
        /// way.
        /// </summary>
        private void SelectItem(OidNode node) {
            if (SelectedItems.Contains(node)) {
                SelectedItems.Remove(node);
            }
            else {
                SelectedItems.Add(node);
            }
        }

        /// <summary>
        /// Only cancels a running walk; it does nothing else here.
        /// </summary>
        private void Close() {
            if (CancelTokenSource != null) {
                CancelTokenSource.Cancel();
            }
        }

        /// <summary>
        /// A null node, such as an empty tree selection, leaves the grid unchanged.
        /// </summary>
        private void FilterByTreeNode(OidTreeNode treeNode) {
            if (treeNode == null) {
                return;
            }

            // Keeps only strict descendants, because a "." is appended: for tree node 1.3.6.1.2.1,
            // the node 1.3.6.1.2.1.1.5.0 matches, but 1.3.6.1.2.10.1 and 1.3.6.1.2.1 itself do
            // not.
            OidGridList = OidNodes
                .Where(node => node.Oid.StartsWith(treeNode.Oid + ".", StringComparison.Ordinal)).ToList();

            // Puts remembered selections that lie inside the same subtree back into SelectedItems
            // after the grid list has been replaced.
            SelectedItems.AddRange(SelectedItemsBookkeeping.Where(node => node.Oid.StartsWith(treeNode.Oid + ".", StringComparison.Ordinal)));
        }

        /// <summary>
        /// Only Add and Remove are mirrored; Reset, Replace and Move actions leave the bookkeeping
        /// set as it was.
        /// </summary>
        private void OnSelectedItemsChanged(object sender, NotifyCollectionChangedEventArgs args) {
            switch (args.Action) {
                case NotifyCollectionChangedAction.Remove:
                    SelectedItemsBookkeeping.RemoveRange(args.OldItems.Cast<OidNode>());
                    break;
                case NotifyCollectionChangedAction.Add:
                    SelectedItemsBookkeeping.AddRange(args.NewItems.Cast<OidNode>());
                    break;
            }
        }

        /// <summary>
        /// On a grid Refresh, "none selected" removes only the nodes now in the grid from the
        /// bookkeeping set, so selections hidden by a filter are kept. "All selected" adds them.
        /// Any other count changes nothing.
        /// </summary>
        private void OnSelectionChanged(GridSelectionChangedEventArgs args) {
            switch (args.Action) {
                case CollectionChangeAction.Refresh:
                    if (SelectedItems.Count == 0) {
                        SelectedItemsBookkeeping.RemoveRange(OidGridList);
                    }
                    else if (SelectedItems.Count == OidGridList.Count) {
                        SelectedItemsBookkeeping.AddRange(SelectedItems);
                    }

                    break;
            }
        }

        private void ManageMibs() {
            var view = new MibImportView();
            var viewModel = new MibImportViewModel(mibRepository);
            view.DataContext = viewModel;
            // ShowDialog returns a nullable bool, so this test is true only when the dialog was
            // accepted, and not when it returns false or null.
            if (true.Equals(view.ShowDialog())) {
                LoadNodes();
            }
        }

        /// <summary>
        /// Rebuilds every node with definitions from the repository as it is now, for example after
        /// MIBs were imported, then rebuilds the tree and the grid.
        /// </summary>
        private void LoadNodes() {
            IsLoading = true;
            try {
                var nodes = OidNodes.Select(CreateNodeWithDefinition).ToList();
                OidNodes = null;
                OidNodes = nodes;
                OidTreeList = new OidTree(OidNodes, mibRepository.Entries);
                // OidGridList is still the old list while IsInGrid runs, so the grid keeps its
                // current filter. This depends on the new node instances being equal to the old
                // ones.
                OidGridList = OidNodes.Where(IsInGrid).ToList();
            } finally {
                IsLoading = false;
            }
        }

        /// <summary>
        /// The inner finally clears the cancellation source and IsLoading before any catch below
        /// runs, so error messages appear after loading has ended.
        /// </summary>
        private async Task StartWalkAsync(object parameter) {
            IsLoading = true;
            var progress = new Progress<int>(ReportProgress);
            var adapter = new PowerSnmpAdapter {
                Host = IpAdress,
                Port = Port,
                Oid = Oid,
                Version = Version,
                Community = Community,
                Credential = Credential
            };
            try {
                try {
                    // Validation runs before the cancellation source exists, so Cancel stays
                    // unavailable during this step.
                    await adapter.IsSnmpConfigValidAsync();

                    CancelTokenSource = new CancellationTokenSource();
                    var nodes = await adapter.WalkAsync(progress, CancelTokenSource.Token);
                    // Sets names and descriptions in place; nodes with no MIB entry keep their own
                    // values.
                    nodes.ForEach(ApplyDefinition);
                    OidGridList = nodes;
                    // Adding these nodes also records them in the bookkeeping set through the
                    // CollectionChanged handler.
                    SelectedItems.AddRange(nodes.Where(IsPersisted));
                    OidTreeList = new OidTree(nodes, mibRepository.Entries);
                    OidNodes = nodes;
                } finally {
                    CancelTokenSource?.Dispose();
                    CancelTokenSource = null;
                    IsLoading = false;
                }
            } catch (SnmpException ex) {
                // Adds a hint to the base text for versions 1 and 2 or for version 3; the
                // placeholders are filled with IpAdress and "161".
                var message = SnmpRequestSensorResources.LocalizedText03;
                if (Version == SnmpProtocolVersion.Version1 || Version == SnmpProtocolVersion.Version2) {
                    message += Environment.NewLine + SnmpRequestSensorResources.LocalizedText01;
                } else if (Version == SnmpProtocolVersion.Version3) {
                    message += Environment.NewLine + SnmpRequestSensorResources.LocalizedText02;
                }

                Log.Debug("SnmpException thrown while loading Snmp nodes.", ex);
                MessageBox.Show(message.FormatString(IpAdress, "161"));
            } catch (ArgumentException ex) {
                MessageBox.Show(ex.Message);
            } catch (OperationCanceledException) {
            }
        }

        /// <summary>
        /// Blocks a second walk while a walk, or a reload in LoadNodes, is running.
        /// </summary>
        private bool CanStartWalk(object parameter) {
            return !IsLoading;
        }

        /// <summary>
        /// Unlike ApplyDefinition, this returns a new node. When there is no definition, its name,
        /// description and access are null instead of keeping earlier values.
        /// </summary>
        private OidNode CreateNodeWithDefinition(OidNode node) {
            var definition = mibRepository.GetOrNull(node.Oid);

            return new OidNode(node.Oid, node.Data, definition?.Name, definition?.Description, definition?.Access);
        }

        /// <summary>
        /// A linear search through the list, so LoadNodes costs about one scan of the grid list per
        /// node.
        /// </summary>
        private bool IsInGrid(OidNode node) {
            return OidGridList.Contains(node);
        }

        /// <summary>
        /// Progress&lt;int&gt; posts to the context it was created on, so this runs on the thread
        /// that started the walk.
        /// </summary>
        private void ReportProgress(int count) {
            ProgressCount = count;
        }

        private void ApplyDefinition(OidNode node) {
            var definition = mibRepository.GetOrNull(node.Oid);

            if (definition == null) {
                return;
            }

            node.Name = definition.Name;
            node.Description = definition.Description;
            node.AccessEnum = definition.Access;
        }

        private bool IsPersisted(OidNode node) {
            return PersistedNodes.Contains(node);
        }
    }
}
