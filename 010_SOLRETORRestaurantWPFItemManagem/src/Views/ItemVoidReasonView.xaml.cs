/*
 * WPF user control exported to MEF under a string contract name, whose XAML bindings use an
 * injected ItemVoidReasonViewModel; NonShared means every import receives a new view.
 */
namespace SOLRETOR.Restaurant.WPF.ItemManagement.Views
{
    using System.ComponentModel.Composition;
    using System.Windows.Controls;

    using SOLRETOR.Restaurant.WPF.ItemManagement.ViewModels;

    [Export("SOLRETOR.Restaurant.WPF.ItemManagement.ItemVoidReasonView")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ItemVoidReasonView : UserControl
    {
        public ItemVoidReasonView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Setter-only import: MEF supplies the view model after InitializeComponent has run, and
        /// it becomes the DataContext that the XAML bindings read from.
        /// </summary>
        [Import]
        public ItemVoidReasonViewModel ViewModel
        {
            set
            {
                this.DataContext = value;
            }
        }
    }
}
