using System;
using System.Drawing;
using System.Windows.Forms;
using GARTARA.Configuration;

namespace GARTARA.Explorer.WF
{
    /// <summary>
    /// Lists the applications and redirections still registered before the product is uninstalled.
    /// </summary>
    public class UninstallForm : Form
    {
        private Label promptLabel;
        internal ListView appListView;
        private Button uninstallButton;
        private Button cancelButton;

        /// <summary>
        /// One row per application and per redirection of every host process; a redirection shows
        /// its target after an arrow.
        /// </summary>
        public UninstallForm(string currentVersion)
        {
            InitializeComponent();
            this.Text = String.Format("Uninstall ObnoRel Web Server Pro {0}", currentVersion);
            foreach (HostProcessConfigEntry host in Metabase.GetHostProcesses())
            {
                foreach (WebAppConfigEntry app in host.Applications)
                    appListView.Items.Add(new ListViewItem(new string[] { app.UIApplicationName, FirstAddress(app), host.UIName }));
                foreach (RedirectionConfigEntry redir in host.Redirections)
                    appListView.Items.Add(new ListViewItem(new string[] { "→ " + redir.RedirectTo, FirstAddress(redir), host.UIName }));
            }
        }

        /// <summary>
        /// True when the user chose to go on with the uninstall.
        /// </summary>
        public bool Uninstall { get; private set; }

        /// <summary>
        /// Only the first listen address is shown; an endpoint with none shows an empty cell.
        /// </summary>
        private static string FirstAddress(ListenEndpoint endpoint)
        {
            return endpoint.ListenAddresses.Count == 0 ? String.Empty : endpoint.ListenAddresses[0].Url;
        }

        /// <summary>
        /// Uninstall stays false when the form closes any other way: by Cancel, by Esc or by the
        /// close box.
        /// </summary>
        private void uninstallButton_Click(object sender, EventArgs e)
        {
            Uninstall = true;
            Close();
        }

        private void InitializeComponent()
        {
            this.promptLabel = new Label();
            this.appListView = new ListView();
            this.uninstallButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            this.promptLabel.Location = new Point(12, 9);
            this.promptLabel.Size = new Size(460, 30);
            this.promptLabel.Text = "These applications and redirections are registered with the web server. " +
                "After the uninstall they will no longer be served.";
            this.appListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.appListView.Columns.Add("Application", 160);
            this.appListView.Columns.Add("Address", 150);
            this.appListView.Columns.Add("Host process", 140);
            this.appListView.FullRowSelect = true;
            this.appListView.Location = new Point(12, 42);
            this.appListView.Size = new Size(460, 180);
            this.appListView.View = View.Details;
            this.uninstallButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.uninstallButton.Location = new Point(316, 230);
            this.uninstallButton.Size = new Size(75, 23);
            this.uninstallButton.Text = "&Uninstall";
            this.uninstallButton.Click += new EventHandler(this.uninstallButton_Click);
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(397, 230);
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += delegate { Close(); };
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(484, 262);
            this.Controls.Add(this.promptLabel);
            this.Controls.Add(this.appListView);
            this.Controls.Add(this.uninstallButton);
            this.Controls.Add(this.cancelButton);
            this.Name = "UninstallForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
