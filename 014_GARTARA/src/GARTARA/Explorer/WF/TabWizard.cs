using System.Windows.Forms;

namespace GARTARA.Explorer.WF
{
    /// <summary>
    /// Base of the tab-page wizards. Compile-only shell; the wizard issue completes it.
    /// </summary>
    public class TabWizard : Form
    {
    }
}
