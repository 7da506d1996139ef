/*
 * Holds the module identifier string as a public static field.
 */
namespace SOLRETOR.Restaurant.WPF.DailyStatusReport
{
    public class ModuleInfo
    {
        public static string ModuleId = "DailyStatusReport";
    }
}
