/*
 * Holds the contract name under which the report view is exported to MEF.
 */
namespace SOLRETOR.Restaurant.WPF.MergeTransactionReport
{
    public class ViewNames
    {

        public const string MergeTransactionReportView = "SOLRETOR.Restaurant.WPF.MergeTransactionReport.MergeTransactionReportView";

    }
}
