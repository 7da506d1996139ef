namespace SOLRETOR.Restaurant.Utility
{
    /// <summary>Function numbers that IsFunctionAuthorized checks (the table function_auth).</summary>
    public enum AuthorizedItem
    {
        ItemManagement = 10,
    }
}

namespace SOLRETOR.Restaurant.Infrastructure.Crosscutting
{
    public static class FunctionNo
    {
        public const int ReportMergeTransaction = 11;
    }
}
