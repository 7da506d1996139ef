using System.Drawing;
using System.Windows.Forms;

namespace GARTARA.Explorer.WF
{
    /// <summary>
    /// The start pane, shown while nothing is selected in the tree.
    /// </summary>
    public class InfoControl : UserControl
    {
        private GroupBox titleGroupBox;
        private Label titleLabel;
        private Label infoLabel;

        public InfoControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The fill label is added before the title box, so the box docks at the top and the label
        /// fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.titleGroupBox = new GroupBox();
            this.titleLabel = new Label();
            this.infoLabel = new Label();
            this.titleGroupBox.SuspendLayout();
            this.SuspendLayout();
            this.titleGroupBox.Controls.Add(this.titleLabel);
            this.titleGroupBox.Dock = DockStyle.Top;
            this.titleGroupBox.Size = new Size(352, 32);
            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new Font("Microsoft Sans Serif", 10F);
            this.titleLabel.Location = new Point(7, 10);
            this.titleLabel.Text = "ObnoRel Web Server Pro";
            this.infoLabel.Dock = DockStyle.Fill;
            this.infoLabel.Padding = new Padding(10);
            this.infoLabel.Text = "The tree on the left lists the host processes of the web server, with the " +
                "web applications and redirections each one serves.\r\n\r\n" +
                "Select a host process to see how it runs, recycle, rename or delete it, or host a new application in it.\r\n" +
                "Select an application or a redirection to edit its settings.\r\n" +
                "Use the button at the top to register a new site or application.";
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.titleGroupBox);
            this.Name = "InfoControl";
            this.Size = new Size(352, 241);
            this.titleGroupBox.ResumeLayout(false);
            this.titleGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
