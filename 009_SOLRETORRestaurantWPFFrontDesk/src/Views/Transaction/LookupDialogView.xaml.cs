/*
 * A modal window that shows a grid and returns the rows the user chose. The grid lists any
 * enumerable source, and its columns come from paired lists of property paths and headers. After
 * ShowDialog, a true result means SelectedItems holds at least one row. A false result leaves
 * SelectedItems null. Enter and Escape on the grid act as OK and Cancel, and the flag picks single
 * or extended selection.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Data;
using System.Linq;

using Microsoft.Windows.Controls;

namespace SOLRETOR.Restaurant.WPF.FrontDesk.Views.Transaction
{
    public partial class LookupDialogView : Window
    {

        #region Properties

        /// <summary>
        /// init casts this to IEnumerable, so a value of any other type fails the cast.
        /// </summary>
        public object DataSource { get; set; }
        public IList<string> DisplayColumnsTitle { get; set; }
        /// <summary>
        /// Property paths bound one per column, paired by index with DisplayColumnsTitle.
        /// </summary>
        public IList<string> DisplayColumns { get; set; }
        /// <summary>
        /// Filled by OK; null after Cancel or when OK is pressed with nothing selected.
        /// </summary>
        public List<object> SelectedItems { get; set; }
        public bool AllowMutipleSelection { get; set; }

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes the lookup dialog with its data source and columns.
        /// </summary>
        /// <param name="dataSource">The data source.</param>
        /// <param name="displayColumnsTitle">The display columns title.</param>
        /// <param name="displayColumns">The display columns.</param>
        /// <param name="allowMutipleSelection">if set to <c>true</c> [allow mutiple selection].</param>
        /// <param name="formWidth">The width of the dialog.</param>
        /// <param name="msg">The message shown above the list.</param>
        public LookupDialogView(object dataSource, IList<string> displayColumnsTitle, IList<string> displayColumns
            , bool allowMutipleSelection, int formWidth, string msg)
        {
            InitializeComponent();

            this.DataSource = dataSource;
            this.DisplayColumnsTitle = displayColumnsTitle;
            this.DisplayColumns = displayColumns;
            this.AllowMutipleSelection = allowMutipleSelection;
            // init reads the four properties, so they must be assigned first.
            init();
            this.Width = formWidth;

            // Add keyboard hook so we can interpret Enter/Escape
            dgLookup.KeyDown += new System.Windows.Input.KeyEventHandler(dgLookup_KeyDown);

            // Give the list focus
            dgLookup.Focus();

            // Select the first item by default
            dgLookup.SelectedIndex = 0;

            message.Content = msg;
        }

        private void init()
        {
            // Bind the source
            dgLookup.ItemsSource = (System.Collections.IEnumerable)DataSource;

            // Set the selection mode
            if (!this.AllowMutipleSelection)
            {
                dgLookup.SelectionMode = DataGridSelectionMode.Single;
            }
            else
            {
                dgLookup.SelectionMode = DataGridSelectionMode.Extended;
            }

            // The two lists must have the same length; for example, three paths and three titles
            // give three columns, where path n gets title n. Lengths that differ close the dialog
            // with a false result.
            if (this.DisplayColumnsTitle.Count == this.DisplayColumns.Count)
            {
                for (int n = 0; n < this.DisplayColumns.Count; n++)
                {
                    this.AddColumn(this.DisplayColumns[n], this.DisplayColumnsTitle[n]);
                }
            }
            else
            {
                this.SelectedItems = null;
                this.DialogResult = false;
                this.Close();
            }
        }

        #endregion

        #region AddColumn

        private void AddColumn(string columnName, string columnTitle)
        {
            DataGridTextColumn dgColumn = new DataGridTextColumn();

            // The path is resolved against each row item, so it must name a property of the
            // source's elements.
            dgColumn.Binding = new Binding(columnName);
            dgColumn.Header = columnTitle;

            dgLookup.Columns.Add(dgColumn);
        }

        #endregion

        #region Selection Changed

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            SelectedItems = new List<object>();

            // The grid's selection is copied into a separate list so it stays available to the
            // caller after the window closes.
            foreach (var item in dgLookup.SelectedItems)
            {
                SelectedItems.Add(item);
            }

            // Pressing OK with no row selected is treated as Cancel.
            if (SelectedItems.Count > 0)
            {
                DialogResult = true;
                this.Close();
            }
            else
            {
                CancelButton_Click(null, null);
            }
        }

        private void dgLookup_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter key sets OK
            if (e.Key == Key.Enter)
            {
                OKButton_Click(sender, e);
            }
            // Escape key set Cancel
            else if (e.Key == Key.Escape)
            {
                CancelButton_Click(sender, e);
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Null, rather than an empty list, is how a cancel shows in SelectedItems.
            this.SelectedItems = null;
            this.DialogResult = false;
            this.Close();
        }

        #endregion
       
    }
}
