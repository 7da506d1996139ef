using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using GARTARA.Configuration;
using GARTARA.Explorer.WF.Properties;
using GARTARA.MonitoringCommons;
using ObnoRel.WebServer.Core;

namespace GARTARA.Explorer.WF
{
    /// <summary>
    /// The tree of host processes with their applications and redirections, read from the
    /// configuration store. Every HostsStatusCheckFrequencyMillisec it rereads the store and asks the
    /// monitoring service how the hosts and the selected application run.
    /// </summary>
    public class HostsAndAppsControl : UserControl
    {
        public class HostAndAppsSelChangeArgs : EventArgs
        {
            public HostAndAppsSelChangeArgs(object selectedObject, HostProcessConfigEntry parentHost)
            {
                SelectedObject = selectedObject;
                ParentHost = parentHost;
            }

            /// <summary>A HostProcessNodeData, a WebAppConfigEntry, a RedirectionConfigEntry, or null.</summary>
            public object SelectedObject { get; private set; }

            public HostProcessConfigEntry ParentHost { get; private set; }
        }

        public delegate void SelectedHostStatusChangedHandler(bool running);
        public delegate void SelectedApplicationStatusChangedHandler(ApplicationStatus newStatus);
        public delegate void PopupMenuDelegate(TreeNode node, Point screenMousePos);

        public event EventHandler SelectionChanged;
        public event SelectedHostStatusChangedHandler SelectedHostStatusChanged;
        public event SelectedApplicationStatusChangedHandler SelectedApplicationStatusChanged;
        public event PopupMenuDelegate PopupContextMenu;

        private static readonly XmlSerializer storeSerializer = new XmlSerializer(typeof(List<HostProcessConfigEntry>));

        private TreeView treeView;
        private Timer statusTimer;
        private string lastStoreImage;
        private ApplicationStatus? lastAppStatus;
        private bool rebuilding;

        public HostsAndAppsControl()
        {
            this.treeView = new TreeView();
            this.statusTimer = new Timer();
            this.treeView.Dock = DockStyle.Fill;
            this.treeView.HideSelection = false;
            this.treeView.ShowNodeToolTips = true;
            // AfterSelect is ignored while the tree is rebuilt; RefreshTree raises one selection
            // change afterwards.
            this.treeView.AfterSelect += delegate { if (!rebuilding) OnSelectionChanged(); };
            this.treeView.NodeMouseClick += treeView_NodeMouseClick;
            // The tree is refreshed first, so the status check runs over the nodes of the current
            // store.
            this.statusTimer.Tick += delegate { RefreshTree(); CheckStatus(); };
            this.Controls.Add(this.treeView);
            this.Name = "HostsAndAppsControl";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // In the designer there is no store or monitoring service to ask.
            if (DesignMode)
                return;
            RefreshTree();
            CheckStatus();
            statusTimer.Interval = Settings.Default.HostsStatusCheckFrequencyMillisec;
            statusTimer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                statusTimer.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The host of the selected node, or the selected host itself; null when nothing is selected.
        /// </summary>
        public HostProcessNodeData SelectedHost
        {
            get
            {
                TreeNode node = treeView.SelectedNode;
                // Applications and redirections are children of their host node, so this walks up
                // to it.
                while (node != null && !(node.Tag is HostProcessNodeData))
                    node = node.Parent;
                return node == null ? null : (HostProcessNodeData)node.Tag;
            }
        }

        /// <summary>
        /// Selects the application or redirection with this ID.
        /// </summary>
        public Guid SelectedSiteID
        {
            set
            {
                // An unknown ID leaves the selection as it is.
                TreeNode node = FindNode(value);
                if (node != null)
                    treeView.SelectedNode = node;
            }
        }

        public void UnselectSelectedNode()
        {
            // Nothing is raised when nothing was selected.
            if (treeView.SelectedNode == null)
                return;
            treeView.SelectedNode = null;
            OnSelectionChanged();
        }

        /// <summary>
        /// Rebuilds the tree when the store differs from what it shows, keeping the selection and
        /// what is known of the running hosts.
        /// </summary>
        public void RefreshTree()
        {
            List<HostProcessConfigEntry> hosts;
            string image;
            try
            {
                hosts = Metabase.GetHostProcesses();
                using (StringWriter sw = new StringWriter())
                {
                    // The whole list is serialized, so any change in any entry shows as a
                    // different string. On a read failure the tree stays as it was.
                    storeSerializer.Serialize(sw, hosts);
                    image = sw.ToString();
                }
            }
            catch (Exception ex)
            {
                Trace.TraceError("Failed to read the configuration store: {0}", ex);
                return;
            }
            // If the store is unchanged, there is no rebuild, and the selection and expansion stay
            // untouched.
            if (image == lastStoreImage)
                return;
            lastStoreImage = image;

            Guid? selectedID = GetNodeID(treeView.SelectedNode);
            // Run state is carried over by HostID, so rebuilt host nodes are not greyed until the
            // next CheckStatus.
            Dictionary<Guid, HostProcessNodeData> known = new Dictionary<Guid, HostProcessNodeData>();
            foreach (TreeNode hostNode in treeView.Nodes)
            {
                HostProcessNodeData old = (HostProcessNodeData)hostNode.Tag;
                known[old.hostConfigEntry.HostID] = old;
            }

            // The old selection goes first, as clearing the nodes would not drop it under Mono.
            rebuilding = true;
            treeView.SelectedNode = null;
            treeView.BeginUpdate();
            treeView.Nodes.Clear();
            foreach (HostProcessConfigEntry host in hosts)
            {
                HostProcessNodeData data = new HostProcessNodeData(host);
                HostProcessNodeData old;
                if (known.TryGetValue(host.HostID, out old))
                {
                    data.envData = old.envData;
                    data.ProcessIsRunning = old.ProcessIsRunning;
                }
                TreeNode hostNode = new TreeNode(host.UIName) { Tag = data };
                foreach (WebAppConfigEntry app in host.Applications)
                    hostNode.Nodes.Add(new TreeNode(app.UIApplicationName) { Tag = app, ToolTipText = FirstAddress(app) });
                foreach (RedirectionConfigEntry redir in host.Redirections)
                    hostNode.Nodes.Add(new TreeNode(String.Format("{0} {1}", Resources.RedirectionFrom, FirstAddress(redir)))
                    {
                        Tag = redir,
                        ToolTipText = String.Format("{0} {1}", Resources.RedirectionTo, redir.RedirectTo),
                    });
                ShowRunning(hostNode);
                treeView.Nodes.Add(hostNode);
            }
            treeView.ExpandAll();
            treeView.EndUpdate();
            rebuilding = false;

            // Selecting the same item again hands its fresh entry to the panes.
            TreeNode toSelect = selectedID == null ? null : FindNode(selectedID.Value);
            if (toSelect != null)
                treeView.SelectedNode = toSelect;
            else if (selectedID != null)
                OnSelectionChanged();
        }

        /// <summary>
        /// Asks the monitoring service whether each host runs and what it reports, and how the
        /// selected application runs; raises the status events for the selection when they change.
        /// </summary>
        public void CheckStatus()
        {
            // A null monitor makes every host's run state unknown (null), which is shown greyed
            // like a stopped host.
            IMonitoringRemote monitor = Program.GetMonitor();
            // Only a selected host node has the host pane showing.
            HostProcessNodeData selectedHost = treeView.SelectedNode == null ? null : treeView.SelectedNode.Tag as HostProcessNodeData;
            foreach (TreeNode hostNode in treeView.Nodes)
            {
                HostProcessNodeData data = (HostProcessNodeData)hostNode.Tag;
                bool? wasRunning = data.ProcessIsRunning;
                // PID 0 stands for no process data. A changed PID means the host restarted, which
                // raises the event even when it ran both times.
                int oldPid = data.envData == null ? 0 : data.envData.ProcessID;
                try
                {
                    data.ProcessIsRunning = monitor == null ? (bool?)null : monitor.IsHostRunning(data.hostConfigEntry.HostID);
                    // The process environment is only asked for when the host runs.
                    data.envData = data.ProcessIsRunning == true ? monitor.GetHostProcessEnvironment(data.hostConfigEntry.HostID) : null;
                }
                catch (Exception ex)
                {
                    Trace.TraceWarning("Failed to ask the monitoring service about host {0}: {1}", data.hostConfigEntry.UIName, ex.Message);
                    data.ProcessIsRunning = null;
                    data.envData = null;
                }
                ShowRunning(hostNode);
                int newPid = data.envData == null ? 0 : data.envData.ProcessID;
                // Raised only while the host node itself is selected, not one of its applications.
                if (data == selectedHost && (wasRunning != data.ProcessIsRunning || oldPid != newPid) && SelectedHostStatusChanged != null)
                    SelectedHostStatusChanged(data.ProcessIsRunning == true);
            }

            ListenEndpoint endpoint = treeView.SelectedNode == null ? null : treeView.SelectedNode.Tag as ListenEndpoint;
            if (endpoint == null)
                return;
            // Stays Unknown when there is no monitor or the query fails.
            ApplicationStatus status = ApplicationStatus.Unknown;
            try
            {
                if (monitor != null)
                    status = monitor.GetApplicationStatus(endpoint.ID);
            }
            catch (Exception ex)
            {
                Trace.TraceWarning("Failed to ask the monitoring service about application {0}: {1}", endpoint.ID, ex.Message);
            }
            // lastAppStatus is null right after a selection change, so the first check always
            // raises the event.
            if (status != lastAppStatus)
            {
                lastAppStatus = status;
                if (SelectedApplicationStatusChanged != null)
                    SelectedApplicationStatusChanged(status);
            }
        }

        private void OnSelectionChanged()
        {
            lastAppStatus = null;
            TreeNode node = treeView.SelectedNode;
            HostProcessNodeData host = SelectedHost;
            if (SelectionChanged != null)
                SelectionChanged(this, new HostAndAppsSelChangeArgs(node == null ? null : node.Tag, host == null ? null : host.hostConfigEntry));
            if (node != null && node.Tag is ListenEndpoint)
                CheckStatus();
        }

        private void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;
            // Right-click selects the node first, so the menu acts on the node under the mouse.
            if (treeView.SelectedNode != e.Node)
                treeView.SelectedNode = e.Node;
            if (PopupContextMenu != null)
                PopupContextMenu(e.Node, treeView.PointToScreen(e.Location));
        }

        private static void ShowRunning(TreeNode hostNode)
        {
            HostProcessNodeData data = (HostProcessNodeData)hostNode.Tag;
            hostNode.ForeColor = data.ProcessIsRunning == true ? SystemColors.WindowText : SystemColors.GrayText;
            hostNode.ToolTipText = data.envData == null ? null : String.Format("PID {0}", data.envData.ProcessID);
        }

        private static string FirstAddress(ListenEndpoint endpoint)
        {
            // An endpoint without addresses shows an empty string.
            return endpoint.ListenAddresses.Count == 0 ? String.Empty : endpoint.ListenAddresses[0].Url;
        }

        private static Guid? GetNodeID(TreeNode node)
        {
            if (node == null)
                return null;
            if (node.Tag is HostProcessNodeData)
                return ((HostProcessNodeData)node.Tag).hostConfigEntry.HostID;
            // Any tag that is not a host is taken as a ListenEndpoint.
            return ((ListenEndpoint)node.Tag).ID;
        }

        /// <summary>
        /// Searches two levels only: hosts and their direct children.
        /// </summary>
        private TreeNode FindNode(Guid id)
        {
            foreach (TreeNode hostNode in treeView.Nodes)
            {
                if (GetNodeID(hostNode) == id)
                    return hostNode;
                foreach (TreeNode child in hostNode.Nodes)
                    if (GetNodeID(child) == id)
                        return child;
            }
            return null;
        }
    }
}
