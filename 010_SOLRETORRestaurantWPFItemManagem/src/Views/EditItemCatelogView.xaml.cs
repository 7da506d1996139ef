/*
 * WPF user control exported to MEF by contract name, whose XAML binds to an imported
 * EditItemCatelogViewModel; NonShared means each import creates a separate instance.
 */
namespace SOLRETOR.Restaurant.WPF.ItemManagement.Views
{
    using System.ComponentModel.Composition;
    using System.Windows.Controls;

    [Export("SOLRETOR.Restaurant.WPF.ItemManagement.EditItemCatelogView")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class EditItemCatelogView : UserControl
    {
        public EditItemCatelogView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// MEF fills this after construction; assigning DataContext lets the XAML bindings resolve
        /// against the view model.
        /// </summary>
        [Import]
        public EditItemCatelogViewModel ViewModel
        {
            set
            {
                this.DataContext = value;
            }
        }
    }
}
