/*
 * Contract for a Windows Forms control that pops up a menu for a tree node and clears its errors.
 */
using System.Windows.Forms;

namespace GARTARA.Explorer.WF
{
    public interface ISettingsControl
    {
        void ShowPopupMenu(TreeNode node, System.Drawing.Point screenMousePos);
        void ClearErrors();
    }
}
