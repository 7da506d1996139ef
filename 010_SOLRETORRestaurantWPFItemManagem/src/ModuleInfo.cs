/*
 * Holds the module id passed with every navigation request shown here.
 */
namespace SOLRETOR.Restaurant.WPF.ItemManagement
{
    public class ModuleInfo
    {
        public static string ModuleId = "ItemManagement";
    }
}
