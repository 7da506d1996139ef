using System.Drawing;
using System.Windows.Forms;

namespace GARTARA.Explorer.WF.Controls
{
    /// <summary>
    /// The SSL certificate pane: the personal store (LocalMachine MY) above the store of pending
    /// certificate requests (REQUEST); the commands of either refresh both.
    /// </summary>
    public class CertMgmtControl : UserControl
    {
        private SplitContainer splitContainer;
        internal MainCertStoreControl mainCertStoreControl;
        internal CsrCertStoreControl csrCertStoreControl;

        public CertMgmtControl()
        {
            InitializeComponent();
            // This must run after InitializeComponent has created both views. Each view gets the
            // same pair, so a command in either one can repopulate the other.
            foreach (CertStoreControl view in new CertStoreControl[] { mainCertStoreControl, csrCertStoreControl })
            {
                view.mainStoreView = mainCertStoreControl;
                view.requestStoreView = csrCertStoreControl;
            }
        }

        public void RefreshGrids()
        {
            mainCertStoreControl.Populate();
            csrCertStoreControl.Populate();
        }

        private void InitializeComponent()
        {
            this.splitContainer = new SplitContainer();
            this.mainCertStoreControl = new MainCertStoreControl();
            this.csrCertStoreControl = new CsrCertStoreControl();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = Orientation.Horizontal;
            this.splitContainer.Panel1.Controls.Add(this.mainCertStoreControl);
            this.splitContainer.Panel2.Controls.Add(this.csrCertStoreControl);
            this.splitContainer.Size = new Size(734, 423);
            this.splitContainer.SplitterDistance = 260;
            // 
            // store views
            // 
            this.mainCertStoreControl.Dock = DockStyle.Fill;
            this.mainCertStoreControl.Name = "mainCertStoreControl";
            this.csrCertStoreControl.Dock = DockStyle.Fill;
            this.csrCertStoreControl.Name = "csrCertStoreControl";
            // 
            // CertMgmtControl
            // 
            this.Controls.Add(this.splitContainer);
            this.Name = "CertMgmtControl";
            this.Size = new Size(734, 423);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
