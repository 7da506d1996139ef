/*
 * Builds the merge-transaction report screen. On creation it asks the domain service whether the
 * current user may use the report function; if that call throws, it disables the whole control and
 * shows the error text. It then attaches a new view model as the data context.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using SOLRETOR.Restaurant.WPF.MergeTransactionReport.ViewModels;

namespace SOLRETOR.Restaurant.WPF.MergeTransactionReport
{
   [Export(ViewNames.MergeTransactionReportView)]
   [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class MergeTransactionReportView : UserControl
    {
        public MergeTransactionReportView()
        {
            InitializeComponent();
            CheckAuthorized();
            this.ViewModel = new MergeTransactionReportViewModel();
        }
        public MergeTransactionReportViewModel ViewModel
        {
            set { this.DataContext = value; }
        }

        private void CheckAuthorized()
        {

            // The channel is closed in finally whether or not the check throws.
            var domainService = DoaminServiceAgencyFactory.GetDomainServiceAgency();
            try
            {
                domainService.IsFunctionAuthorized(SOLRETOR.Restaurant.Infrastructure.Crosscutting.FunctionNo.ReportMergeTransaction);
            }
            catch (System.Exception ex)
            {
                this.IsEnabled = false;
                System.Windows.MessageBox.Show(ex.Message);
            }
            finally
            {
                DoaminServiceAgencyFactory.CloseService(domainService);
            }
        }
    }
}
