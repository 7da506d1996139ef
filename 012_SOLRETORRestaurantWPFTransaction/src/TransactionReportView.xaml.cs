/*
 * Code-behind for the report user control, exported under the view name constant with a new
 * instance for each import. The constructor first checks authorization with the domain service,
 * then sets a fresh view model as the data context.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.ComponentModel.Composition;
using SOLRETOR.Restaurant.WPF.TransactionReport.ViewModels;


namespace SOLRETOR.Restaurant.WPF.TransactionReport
{
    [Export(ViewNames.TransactionReportView)]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class TransactionReportView : UserControl
    {
        public TransactionReportView()
        {
            InitializeComponent();
            CheckAuthorized();
            this.ViewModel = new TransactionReportViewModel();
        }
        public TransactionReportViewModel ViewModel
        {
            set
            {
                this.DataContext = value;
            }
        }
        private void CheckAuthorized()
        {
            var domainService = DoaminServiceAgencyFactory.GetDomainServiceAgency();
            try
            {
                // Only an exception counts as refusal. The return value of the call is ignored.
                domainService.IsFunctionAuthorized(9);
            }
            catch (Exception ex)
            {
                // On refusal the control stays visible but disabled, and the error text is shown
                // to the user.
                this.IsEnabled = false;
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // The channel is closed whether or not the check threw.
                DoaminServiceAgencyFactory.CloseService(domainService);
            }
        }
    }
}
