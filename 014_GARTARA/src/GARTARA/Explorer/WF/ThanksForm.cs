using System.Drawing;
using System.Windows.Forms;

namespace GARTARA.Explorer.WF
{
    /// <summary>
    /// Acknowledgments.
    /// </summary>
    public class ThanksForm : Form
    {
        private Label thanksLabel;
        private Button closeButton;

        public ThanksForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Close is both the accept and the cancel button, so Enter and Esc both return OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.thanksLabel = new Label();
            this.closeButton = new Button();
            this.SuspendLayout();
            this.thanksLabel.Location = new Point(12, 12);
            this.thanksLabel.Size = new Size(360, 110);
            this.thanksLabel.Text = "ObnoRel Web Server Pro is built on the work of many people.\r\n\r\n" +
                "Thanks to the authors of the Cassini web server, whose sources started the embedded ASP.NET server, " +
                "to the Mono project, and to everyone who reported problems and suggested improvements.";
            this.closeButton.DialogResult = DialogResult.OK;
            this.closeButton.Location = new Point(297, 130);
            this.closeButton.Size = new Size(75, 23);
            this.closeButton.Text = "&Close";
            this.AcceptButton = this.closeButton;
            this.CancelButton = this.closeButton;
            this.ClientSize = new Size(384, 165);
            this.Controls.Add(this.thanksLabel);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ThanksForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Acknowledgments";
            this.ResumeLayout(false);
        }
    }
}
