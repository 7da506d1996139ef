/*
 * Code-behind for the new-item user control, exported to MEF by contract name as a non-shared part
 * whose injected view model serves as its binding source.
 */
using System.Windows.Controls;
using System.ComponentModel.Composition;
using SOLRETOR.Restaurant.WPF.ItemManagement.ViewModels;

namespace SOLRETOR.Restaurant.WPF.ItemManagement
{
    [PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    [Export("SOLRETOR.Restaurant.WPF.ItemManagement.NewItemView")]
    public partial class NewItemView : UserControl
    {
        public NewItemView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The property has only a setter, so MEF writes the import and nothing reads it back.
        /// </summary>
        [Import]
        public NewItemViewModel ViewModel
        {
            set
            {
                this.DataContext = value;
            }
        }
    }
}
