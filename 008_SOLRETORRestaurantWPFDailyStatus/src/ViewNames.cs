namespace SOLRETOR.Restaurant.WPF.DailyStatusReport
{
    /// <summary>
    /// The constant must equal, character for character, the contract string in the view's Export
    /// attribute, or navigation finds no view.
    /// </summary>
    public class ViewNames
    {
        // This is the string MEF will use as the contract name when nagivating to that view
        public const string DailyStatusReportView = "SOLRETOR.Restaurant.WPF.DailyStatusReport.DailyStatusReportView";
    }
}
