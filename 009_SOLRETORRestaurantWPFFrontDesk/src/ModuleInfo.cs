namespace SOLRETOR.Restaurant.WPF.FrontDesk
{
    public class ModuleInfo
    {
        /// <summary>
        /// Sent as the module id with every navigation request of this module; the same text as the
        /// module class name FrontDesk.
        /// </summary>
        public static string ModuleId = "FrontDesk";
    }
}
