/*
 * Order-cue user control exported to MEF by contract name; each composition builds a fresh
 * instance, which receives its view model through the imported property.
 */
using System.Windows.Controls;
using System.ComponentModel.Composition;
using SOLRETOR.Restaurant.WPF.ItemManagement.ViewModels;

namespace SOLRETOR.Restaurant.WPF.ItemManagement.Views
{
    [PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    [Export("SOLRETOR.Restaurant.WPF.ItemManagement.OrderCueView")]
    public partial class OrderCueView : UserControl
    {
        public OrderCueView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// With no getter, the view model is reachable only through DataContext.
        /// </summary>
        [Import]
        public OrderCueViewModel ViewModel
        {
            set
            {
                this.DataContext = value;
            }
        }
    }
}
