/*
 * Holds the export name used to find the report view, and this module's identifier.
 */
namespace SOLRETOR.Restaurant.WPF.TransactionReport
{
    public class ViewNames
    {
        // Views

        public const string TransactionReportView = "SOLRETOR.Restaurant.WPF.TransactionReport.TransactionReportView";
    }
    public class ModuleInfo
    {
        public static string ModuleId = "TransactionReport";
    }
}
