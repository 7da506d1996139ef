/*
 * Holds the names under which the module's views are exported and requested. Navigation URIs are
 * built from these strings, and an id query is appended to the names of the edit views.
 */
namespace SOLRETOR.Restaurant.WPF.ItemManagement
{
    public class ViewNames
    {
        /// <summary>
        /// Serves both as the MEF export contract of the ItemManagementNav view and as its
        /// navigation target.
        /// </summary>
        public const string ItemManagementNav = "SOLRETOR.Restaurant.WPF.ItemManagement.ItemManagementNav";
        public const string ItemCatelogListView = "SOLRETOR.Restaurant.WPF.ItemManagement.ItemCatelogListView";
        public const string NewItemCatelogView = "SOLRETOR.Restaurant.WPF.ItemManagement.NewItemCatelogView";
        public const string EditItemCatelogView = "SOLRETOR.Restaurant.WPF.ItemManagement.EditItemCatelogView";
        public const string ItemListView = "SOLRETOR.Restaurant.WPF.ItemManagement.ItemListView";
        public const string NewItemView = "SOLRETOR.Restaurant.WPF.ItemManagement.NewItemView";
        public const string EditItemView = "SOLRETOR.Restaurant.WPF.ItemManagement.EditItemView";
        public const string ItemVoidReasonView = "SOLRETOR.Restaurant.WPF.ItemManagement.ItemVoidReasonView";
        public const string OrderCueView = "SOLRETOR.Restaurant.WPF.ItemManagement.OrderCueView";
    }
}
