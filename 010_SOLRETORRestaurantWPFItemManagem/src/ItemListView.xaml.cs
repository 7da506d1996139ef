using System.Windows.Controls;
using System.ComponentModel.Composition;
using SOLRETOR.Restaurant.WPF.ItemManagement.ViewModels;

namespace SOLRETOR.Restaurant.WPF.ItemManagement
{
    [Export("SOLRETOR.Restaurant.WPF.ItemManagement.ItemListView")]
    [PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    public partial class ItemListView : UserControl
    {
        public ItemListView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// MEF assigns this after the constructor runs; the view model becomes the DataContext for
        /// the grid's bindings.
        /// </summary>
        [Import]
        public ItemListViewModel ViewModel
        {
            set
            {
                this.DataContext = value;
            }
        }
    }
}
