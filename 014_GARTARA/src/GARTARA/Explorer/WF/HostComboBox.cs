using System.ComponentModel;
using System.Windows.Forms;

namespace GARTARA.Explorer.WF
{
    /// <summary>
    /// Combo box for a host name, an IP address or a wildcard, as it stands between "//" and ":" in a URL.
    /// </summary>
    public class HostComboBox : ComboBox
    {
        [DefaultValue("")]
        public string CommonNameSlashHost
        {
            get { return Text.Trim(); }
            set { Text = value ?? string.Empty; }
        }
    }
}
