using System;
using System.Drawing;
using System.Windows.Forms;
using LogicNP.FileViewControl;
using GARTARA.Explorer.WF.Properties;

namespace GARTARA.Explorer.WF
{
    /// <summary>
    /// The files of an application's folder, in a view style that all instances share and that the
    /// user settings keep between runs.
    /// </summary>
    public class FileExplorerControl : UserControl
    {
        /// <summary>
        /// The view style last chosen in any instance; null until one is chosen.
        /// </summary>
        public static ViewStyles? GlobalViewStyle = null;

        private Label folderLabel;
        private ComboBox viewStyleComboBox;
        private FileView fileView;

        public FileExplorerControl()
        {
            InitializeComponent();
            foreach (ViewStyles style in Enum.GetValues(typeof(ViewStyles)))
                viewStyleComboBox.Items.Add(style);
            // The style chosen in any instance this run wins over the saved setting, which only
            // the first instance uses.
            viewStyleComboBox.SelectedItem = GlobalViewStyle ?? Settings.Default.FileExplorerViewStyle;
            // The handler is attached after the initial selection, so setting it does not
            // overwrite GlobalViewStyle.
            viewStyleComboBox.SelectedIndexChanged += viewStyleComboBox_SelectedIndexChanged;
        }

        /// <summary>
        /// The folder shown.
        /// </summary>
        public string Folder
        {
            get { return fileView.CurrentFolder; }
            set
            {
                folderLabel.Text = value;
                // Another instance may have changed the shared style since this one was built.
                if (GlobalViewStyle != null)
                    viewStyleComboBox.SelectedItem = GlobalViewStyle.Value;
                fileView.ViewStyle = (ViewStyles)viewStyleComboBox.SelectedItem;
                fileView.CurrentFolder = value;
            }
        }

        private void viewStyleComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            GlobalViewStyle = fileView.ViewStyle = (ViewStyles)viewStyleComboBox.SelectedItem;
        }

        /// <summary>
        /// The fill view is added before the top panel, so the panel docks first and the view takes
        /// the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.folderLabel = new Label();
            this.viewStyleComboBox = new ComboBox();
            this.fileView = new FileView();
            Panel topPanel = new Panel();
            this.SuspendLayout();
            topPanel.Dock = DockStyle.Top;
            topPanel.Height = 24;
            topPanel.Controls.Add(this.folderLabel);
            topPanel.Controls.Add(this.viewStyleComboBox);
            this.viewStyleComboBox.Dock = DockStyle.Right;
            this.viewStyleComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.viewStyleComboBox.Width = 100;
            this.folderLabel.AutoEllipsis = true;
            this.folderLabel.Dock = DockStyle.Fill;
            this.folderLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.fileView.Dock = DockStyle.Fill;
            this.Controls.Add(this.fileView);
            this.Controls.Add(topPanel);
            this.Name = "FileExplorerControl";
            this.Size = new Size(559, 196);
            this.ResumeLayout(false);
        }
    }
}
