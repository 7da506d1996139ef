/*
 * A view that MEF exports by contract name as a non-shared part, so each import gets a fresh
 * instance, with its injected view model serving as the binding context.
 */
#region Namepspaces

using System.ComponentModel.Composition;
using System.Windows.Controls;
using SOLRETOR.Restaurant.WPF.ItemManagement.ViewModels;

#endregion

namespace SOLRETOR.Restaurant.WPF.ItemManagement.Views
{
    /// <summary>
    /// Interaction logic for EditItemView.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared),
     ExportAttribute("SOLRETOR.Restaurant.WPF.ItemManagement.EditItemView")]
    public partial class EditItemView : UserControl
    {
        #region Constructors

        public EditItemView()
        {
            this.InitializeComponent();
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Write-only import; MEF assigns it after the constructor runs, so the XAML bindings have
        /// no data context until composition sets this property.
        /// </summary>
        [Import]
        public EditItemViewModel ViewModel
        {
            set
            {
                this.DataContext = value;
            }
        }

        #endregion
    }
}
