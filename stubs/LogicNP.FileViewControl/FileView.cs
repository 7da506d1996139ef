// Stand-in for LogicNP's commercial FileView control (LogicNP.FileViewControl.dll), which can't be
// had here: a list of the folders and files of one folder, in the view styles the Explorer uses.
using System;
using System.IO;
using System.Windows.Forms;

namespace LogicNP.FileViewControl
{
    public enum ViewStyles
    {
        LargeIcons,
        SmallIcons,
        List,
        Details
    }

    public class FileView : UserControl
    {
        private readonly ListView listView = new ListView();
        private string currentFolder;

        public FileView()
        {
            listView.Dock = DockStyle.Fill;
            listView.Columns.Add("Name", 200);
            listView.Columns.Add("Size", 80, HorizontalAlignment.Right);
            listView.Columns.Add("Modified", 130);
            Controls.Add(listView);
            ViewStyle = ViewStyles.List;
        }

        public ViewStyles ViewStyle
        {
            get
            {
                switch (listView.View)
                {
                    case View.LargeIcon: return ViewStyles.LargeIcons;
                    case View.SmallIcon: return ViewStyles.SmallIcons;
                    case View.Details: return ViewStyles.Details;
                    default: return ViewStyles.List;
                }
            }
            set
            {
                switch (value)
                {
                    case ViewStyles.LargeIcons: listView.View = View.LargeIcon; break;
                    case ViewStyles.SmallIcons: listView.View = View.SmallIcon; break;
                    case ViewStyles.Details: listView.View = View.Details; break;
                    default: listView.View = View.List; break;
                }
            }
        }

        /// <summary>
        /// The folder shown; null or a folder that does not exist shows nothing.
        /// </summary>
        public string CurrentFolder
        {
            get { return currentFolder; }
            set
            {
                currentFolder = value;
                Refresh();
            }
        }

        public override void Refresh()
        {
            listView.BeginUpdate();
            listView.Items.Clear();
            if (!String.IsNullOrEmpty(currentFolder) && Directory.Exists(currentFolder))
            {
                DirectoryInfo dir = new DirectoryInfo(currentFolder);
                foreach (DirectoryInfo sub in dir.GetDirectories())
                    listView.Items.Add(new ListViewItem(new string[] { sub.Name + Path.DirectorySeparatorChar, "", sub.LastWriteTime.ToString("g") }));
                foreach (FileInfo file in dir.GetFiles())
                    listView.Items.Add(new ListViewItem(new string[] { file.Name, file.Length.ToString("#,0"), file.LastWriteTime.ToString("g") }));
            }
            listView.EndUpdate();
            base.Refresh();
        }
    }
}
