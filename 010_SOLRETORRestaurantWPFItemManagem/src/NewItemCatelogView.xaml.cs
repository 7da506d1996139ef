/*
 * WPF user control exported to MEF under a string contract name, with its XAML bound to an
 * injected NewItemCatelogViewModel; NonShared gives each import its own instance.
 */
namespace SOLRETOR.Restaurant.WPF.ItemManagement
{
    using System.Windows.Controls;
    using System.ComponentModel.Composition;

    [Export("SOLRETOR.Restaurant.WPF.ItemManagement.NewItemCatelogView")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class NewItemCatelogView : UserControl
    {
        public NewItemCatelogView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Write-only import: MEF sets it after the constructor has loaded the XAML, and its value
        /// becomes the bindings' source.
        /// </summary>
        [Import]
        public NewItemCatelogViewModel ViewModel
        {
            set
            {
                this.DataContext = value;
            }
        }
    }
}
