/*
 * Flattens a read-model transaction item into non-nullable fields for display, adding text labels
 * for its item type and its prepare type. The parameterless constructor leaves everything at
 * defaults, while the other copies from a TransactionItem and derives both labels from the copied
 * ids.
 */
using System;
using SOLRETOR.Restaurant.ReadModel.Entities;

namespace SOLRETOR.Restaurant.WPF.FrontDesk.Model
{
    public class OrderedTransItemModel
    {
        public Guid TransactionId { get; set; }
        public Guid TransactionItemId { get; set; }
        public Guid ItemId { get; set; }
        public string ItemTitle { get; set; }
        public decimal Price { get; set; }
        public decimal Quantity { get; set; }
        public int TransItemTypeId { get; set; }
        public string TransItemType { get; set; }
        public string Unit { get; set; }
        public decimal Amount { get; set; }
        public string VoidReason { get; set; }
        public string OrderCue { get; set; }
        public int PrepareType { get; set; }  // 起菜方式：0：即起，1：叫起
        public string PrepareTypeTitle { get; set; }// 起菜方式：即起/叫起

        public OrderedTransItemModel()
        { }

        /// <summary>
        /// Nullable ids, prices, quantities and amounts collapse to Guid.Empty or 0, so a missing
        /// price shows as 0 rather than blank. Text fields are copied as they are, nulls included.
        /// </summary>
        public OrderedTransItemModel(TransactionItem transactionItem)
        {
            this.TransactionId = transactionItem.TransactionId.GetValueOrDefault();
            this.TransactionItemId = transactionItem.TransactionItemId;
            this.ItemId = transactionItem.ItemId.GetValueOrDefault();
            this.ItemTitle = transactionItem.ItemTitle;
            this.Price = transactionItem.Price.GetValueOrDefault(0);
            this.Quantity = transactionItem.Quantity.GetValueOrDefault(0);
            this.Amount = transactionItem.Amount.GetValueOrDefault(0);
            this.VoidReason = transactionItem.VoidReason;
            this.Unit = transactionItem.Unit;
            this.OrderCue = transactionItem.OrderCue;
            this.TransItemTypeId = transactionItem.TransItemType??0;
            // The label tests the stored id, so a null type counts as 0. Any other value, such as
            // 2 or 5, gets the third label.
            if (this.TransItemTypeId == 0)
            {
                this.TransItemType = "点单";
            }
            else if (this.TransItemTypeId == 1)
            {
                this.TransItemType = "赠单";
            }
            else
            {
                this.TransItemType = "退单";
            }
            // Only 0 selects the first prepare label. A null prepare type becomes 0 and gets it
            // too, while any other value, such as 2, gets the second label.
            this.PrepareType = transactionItem.PrepareType.GetValueOrDefault(0);
            if (this.PrepareType == 0)
            {
                PrepareTypeTitle = "即起";
            }
            else
            {
                PrepareTypeTitle = "叫起";
            }
        }
    }
}
