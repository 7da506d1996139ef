using System;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows.Input;
using SOLRETOR.Restaurant.WPF.FrontDesk.ViewModels;

namespace SOLRETOR.Restaurant.WPF.FrontDesk.Views
{
    /// <summary>
    /// The bill of one transaction ("transid"); its view model runs the keys typed in the command
    /// box or sent by the bar buttons.
    /// </summary>
    [Export("SOLRETOR.Restaurant.WPF.FrontDesk.Views.TransactionView")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class TransactionView : UserControl
    {
        TransactionViewModel ViewModel;

        public TransactionView()
        {
            ViewModel = new TransactionViewModel();
            InitializeComponent();
            this.DataContext = ViewModel;
            this.Loaded += (s, e) => commandText.Focus();
            commandText.PreviewKeyDown += (s, e) => { if (e.Key == Key.Enter) ViewModel.CommandExecuteCommand.Execute(Convert.ToString(commandText.EditValue)); };
        }
    }
}
