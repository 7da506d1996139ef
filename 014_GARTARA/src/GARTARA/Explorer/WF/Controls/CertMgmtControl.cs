using System.Windows.Forms;

namespace GARTARA.Explorer.WF.Controls
{
    /// <summary>
    /// The SSL certificate management pane. Compile-only shell; the certificate pane issue completes it.
    /// </summary>
    public class CertMgmtControl : UserControl
    {
        public void RefreshGrids()
        {
        }
    }
}
