using System;

namespace SOLRETOR.Restaurant.Command.Transaction
{
    /// <summary>
    /// Command objects cross WCF with their public properties as data members, so renaming a
    /// property changes the wire format seen by the WPF clients.
    /// </summary>
    public class OpenRoom
    {
        public Guid RoomId { get; set; }
        public string UserCode { get; set; }
        public string CustomerName { get; set; }
        public int CustomerCount { get; set; }
        public string CustomerPhone { get; set; }
        public string CustomerCompany { get; set; }
        public Guid RoomFeePlanId { get; set; }
        public int RoomFeeType { get; set; }
        public string Remark { get; set; }
        public string ManualNumber { get; set; }
    }

    public class ChangeRoom
    {
        public Guid TransactionId { get; set; }
        public Guid ChangeFromRoomId { get; set; }
        public Guid ChangeToRoomId { get; set; }
    }

    public class MergeTransaction
    {
        public Guid FromTransactionId { get; set; }
        public Guid ToTransactionId { get; set; }
        public string UserCode { get; set; }
    }

    public class CompleteTransaction
    {
        public Guid TransactionId { get; set; }
        public string UserCode { get; set; }
    }

    public class CancelPayment
    {
        public Guid TransactionId { get; set; }
    }

    /// <summary>The payment of a bill: cash and coupons are paid, concession and discount are let off.</summary>
    public class Payment
    {
        public Guid TransactionId { get; set; }
        public decimal CashAmount { get; set; }
        public decimal CouponsAmount { get; set; }
        public decimal ConcessionAmount { get; set; }
        public decimal TotalDiscountAmount { get; set; }
    }

    public class HoldTransaction
    {
        public Guid TransactionId { get; set; }
    }

    public class VoidTransaction
    {
        public Guid TransactionId { get; set; }
    }

    public class CheckOutTransaction
    {
        public Guid TransactionId { get; set; }
    }

    /// <summary>
    /// Carries the same customer and fee fields as OpenRoom, but addressed to an existing
    /// transaction and its TransactionRoomId.
    /// </summary>
    public class UpdateTransactionInfo
    {
        public Guid TransactionId { get; set; }
        public Guid TransactionRoomId { get; set; }
        public string CustomerName { get; set; }
        public int CustomerCount { get; set; }
        public string CustomerPhone { get; set; }
        public string CustomerCompany { get; set; }
        public string Remark { get; set; }
        public string ManualNumber { get; set; }
        public Guid RoomFeePlanId { get; set; }
        public int RoomFeeType { get; set; }
    }

    /// <summary>
    /// The flat ExecuteOrderItemCmd overload takes these same fields, with itemId first.
    /// </summary>
    public class OrderItem
    {
        public Guid TransactionId { get; set; }
        public Guid TransactionItemId { get; set; }
        public Guid ItemId { get; set; }
        public int TransItemType { get; set; }
        public decimal Quantity { get; set; }
        public decimal Price { get; set; }
        public string OrderCue { get; set; }
        public int PrepareType { get; set; }
        public string OrderUserCode { get; set; }
        public string OrderTerminal { get; set; }
        /// <summary>
        /// Nullable, so a command may leave the order time unset.
        /// </summary>
        public DateTime? OrderTime { get; set; }
    }

    public class ConfirmOrder
    {
        public Guid TransactionId { get; set; }
    }

    public class RemoveItem
    {
        public Guid TransactionId { get; set; }
        public Guid TransactionItemId { get; set; }
    }

    /// <summary>
    /// Names the item by ItemId together with a quantity, while RemoveItem, RaiseTransactionItem
    /// and HastenOrder name a TransactionItemId.
    /// </summary>
    public class VoidTransactionItem
    {
        public Guid TransactionId { get; set; }
        public Guid ItemId { get; set; }
        public decimal Quantity { get; set; }
        public string VoidReason { get; set; }
        public string UserCode { get; set; }
    }

    public class RaiseTransactionItem
    {
        public Guid TransactionId { get; set; }
        public Guid TransactionItemId { get; set; }
        public string UserCode { get; set; }
    }

    public class HastenOrder
    {
        public Guid TransactionId { get; set; }
        public Guid TransactionItemId { get; set; }
        public string UserCode { get; set; }
    }
}

namespace SOLRETOR.Restaurant.Command.Item
{
    public class CreateItem
    {
        public Guid ItemCatelogId { get; set; }
        public string Title { get; set; }
        public bool Enabled { get; set; }
        public decimal CostPrice { get; set; }
        public decimal Price { get; set; }
        public string Unit { get; set; }
        public string ProduceDepartment { get; set; }
        public bool CanOverridePrice { get; set; }
        public string IndexCode { get; set; }
        public string ShortCut { get; set; }
        public string ImgFileName { get; set; }
    }

    /// <summary>
    /// Inherits every CreateItem field, so a field added there reaches both commands and their WCF
    /// operations.
    /// </summary>
    public class UpdateItem : CreateItem
    {
        public Guid ItemId { get; set; }
    }

    public class DeleteItem
    {
        public Guid ItemId { get; set; }
    }
}

namespace SOLRETOR.Restaurant.Command.ItemCatelog
{
    public class DeleteItemCatelog
    {
        public Guid ItemCatelogId { get; set; }
    }
}

namespace SOLRETOR.Restaurant.Command.OrderCue
{
    /// <summary>
    /// The flat overload passes OrderCue as its cue argument.
    /// </summary>
    public class CreateOrderCue
    {
        public string OrderCue { get; set; }
        public string IndexCode { get; set; }
    }

    public class DeleteOrderCue
    {
        public Guid OrderCueId { get; set; }
    }
}
