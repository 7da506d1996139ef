using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GARTARA.Explorer.WF
{
    /// <summary>
    /// Base of the wizards whose steps are the pages of a tab control: Back and Next move
    /// between the pages, Next only when the current page validates; Finish runs
    /// OnFinishPressed, which closes the wizard with OK; Cancel closes it with Cancel.
    /// </summary>
    public class TabWizard : Form
    {
        private IContainer components;
        protected TabControl tabControl;
        protected ErrorProvider errorProvider;
        protected Button backButton;
        protected Button nextButton;
        protected Button finishButton;
        protected Button cancelButton;
        private FlowLayoutPanel buttonsPanel;
        private bool activating;

        public TabWizard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the page; the tabs themselves do not change the page.
        /// </summary>
        public void ActivatePage(TabPage page)
        {
            activating = true;
            try
            {
                tabControl.SelectedTab = page;
            }
            finally
            {
                activating = false;
            }
            UpdateButtons();
        }

        /// <summary>
        /// Makes these the wizard's pages, in this order, keeping the current page when it stays.
        /// Pages that stay keep their place, so pages must come in the same order on every call.
        /// </summary>
        protected void ShowPages(TabPage[] pages)
        {
            TabPage current = tabControl.SelectedTab;
            activating = true;
            try
            {
                // Page by page, as removing the page that holds the focus fails under Mono.
                for (int i = tabControl.TabCount - 1; i >= 0; i--)
                    if (Array.IndexOf(pages, tabControl.TabPages[i]) < 0)
                        tabControl.TabPages.RemoveAt(i);
                for (int i = 0; i < pages.Length; i++)
                    if (!tabControl.TabPages.Contains(pages[i]))
                        tabControl.TabPages.Insert(i, pages[i]);
                if (current != null && Array.IndexOf(pages, current) >= 0)
                    tabControl.SelectedTab = current;
            }
            finally
            {
                activating = false;
            }
            UpdateButtons();
        }

        /// <summary>
        /// Checks the page's input, marking what is wrong; Next leaves a page only when this is true.
        /// </summary>
        protected virtual bool ValidatePage(TabPage page)
        {
            return true;
        }

        protected virtual void OnFinishPressed()
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        protected void UpdateButtons()
        {
            int index = tabControl.SelectedIndex;
            backButton.Enabled = index > 0;
            nextButton.Enabled = index >= 0 && index < tabControl.TabCount - 1;
            AcceptButton = nextButton.Enabled ? nextButton : finishButton;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            UpdateButtons();
        }

        private void backButton_Click(object sender, EventArgs e)
        {
            if (tabControl.SelectedIndex > 0)
                ActivatePage(tabControl.TabPages[tabControl.SelectedIndex - 1]);
        }

        private void nextButton_Click(object sender, EventArgs e)
        {
            int index = tabControl.SelectedIndex;
            if (index < tabControl.TabCount - 1 && ValidatePage(tabControl.SelectedTab))
                ActivatePage(tabControl.TabPages[index + 1]);
        }

        private void finishButton_Click(object sender, EventArgs e)
        {
            OnFinishPressed();
        }

        private void tabControl_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (!activating && e.Action == TabControlAction.Selecting)
                e.Cancel = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.tabControl = new TabControl();
            this.errorProvider = new ErrorProvider(this.components);
            this.backButton = new Button();
            this.nextButton = new Button();
            this.finishButton = new Button();
            this.cancelButton = new Button();
            this.buttonsPanel = new FlowLayoutPanel();
            ((ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Location = new Point(5, 4);
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new Size(484, 280);
            this.tabControl.TabIndex = 0;
            this.tabControl.Selecting += new TabControlCancelEventHandler(this.tabControl_Selecting);
            this.errorProvider.ContainerControl = this;
            this.ClientSize = new Size(494, 330);
            // 
            // buttonsPanel: the buttons from the right, Cancel first
            // 
            this.buttonsPanel.Dock = DockStyle.Bottom;
            this.buttonsPanel.FlowDirection = FlowDirection.RightToLeft;
            this.buttonsPanel.Padding = new Padding(0, 4, 6, 0);
            this.buttonsPanel.Size = new Size(494, 36);
            Button[] buttons = { cancelButton, finishButton, nextButton, backButton };
            string[] texts = { "Cancel", "&Finish", "&Next >", "< &Back" };
            EventHandler[] handlers = { null, finishButton_Click, nextButton_Click, backButton_Click };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Margin = new Padding(3, 3, i == 1 ? 10 : 3, 3);
                buttons[i].Size = new Size(75, 25);
                buttons[i].TabIndex = 4 - i;
                buttons[i].Text = texts[i];
                buttons[i].UseVisualStyleBackColor = true;
                if (handlers[i] != null)
                    buttons[i].Click += handlers[i];
                this.buttonsPanel.Controls.Add(buttons[i]);
            }
            this.cancelButton.DialogResult = DialogResult.Cancel;
            // 
            // TabWizard
            // 
            this.AcceptButton = this.nextButton;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.buttonsPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TabWizard";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            ((ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
