using System;
using System.Collections.Generic;

namespace SOLRETOR.Restaurant.ReadModel.Entities
{
    /// <summary>
    /// Guid keys default to Guid.Empty and strings to null when a row leaves them unset.
    /// </summary>
    public class Floor
    {
        public Guid FloorId { get; set; }
        public string Title { get; set; }
    }

    /// <summary>Status: 0 free, 1 in use, 2 to be cleared, 3 reserved.</summary>
    public class RoomStatus
    {
        /// <summary>
        /// Room, floor and transaction values side by side in one row; the ExtTrans* members carry
        /// the Transaction fields of the same names (SerialNumber, StartTime, TotalAmount and the
        /// two consumption totals).
        /// </summary>
        public Guid RoomId { get; set; }
        public string RoomTitle { get; set; }
        public string RoomShortCut { get; set; }
        public bool RoomEnabled { get; set; }
        public Guid FloorId { get; set; }
        public string FloorTitle { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// Nullable, as are all ExtTrans* values, so a row can stand without a transaction.
        /// </summary>
        public Guid? TransactionId { get; set; }
        public int? ExtTransCustomerCount { get; set; }
        public string ExtTransSerialNumber { get; set; }
        public DateTime? ExtTransStartTime { get; set; }
        public decimal? ExtTransTotalAmount { get; set; }
        public decimal? ExtTransTotalItemConsumptionAmount { get; set; }
        public decimal? ExtTransTotalRoomConsumptionAmount { get; set; }
    }

    public class RoomFeePlan
    {
        public Guid RoomFeePlanId { get; set; }
        public string Title { get; set; }
        public decimal? Price { get; set; }
    }

    /// <summary>State: 0 open, 1 completed, 2 held (awaiting payment, no room), 3 voided, 5 merged into another.</summary>
    public class Transaction
    {
        public Guid TransactionId { get; set; }
        public string SerialNumber { get; set; }
        public int State { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public string UserCode { get; set; }
        public string CustomerName { get; set; }
        public int? CustomerCount { get; set; }
        public string CustomerPhone { get; set; }
        public string CustomerCompany { get; set; }
        public string Remark { get; set; }
        public string ManualNumber { get; set; }
        /// <summary>
        /// The totals are nullable, and lifted addition gives null if either side is null: 12.50m +
        /// null is null, so add with ?? 0.
        /// </summary>
        public decimal? TotalItemConsumptionAmount { get; set; }
        public decimal? TotalRoomConsumptionAmount { get; set; }
        public decimal? TotalGiftAmount { get; set; }
        public decimal? TotalAmount { get; set; }
        public decimal? TotalPaiedAmount { get; set; }
    }

    public class TransactionRoom
    {
        public Guid TransactionRoomId { get; set; }
        public Guid? TransactionId { get; set; }
        public Guid? RoomId { get; set; }
        public string RoomTitle { get; set; }
        public Guid? RoomFeePlanId { get; set; }
        public int? RoomFeeType { get; set; }
    }

    /// <summary>TransItemType: 0 ordered, 1 gift, 2 voided. PrepareType: 0 at once, 1 when raised.</summary>
    public class TransactionItem
    {
        public Guid TransactionItemId { get; set; }
        public Guid? TransactionId { get; set; }
        public Guid? ItemId { get; set; }
        public string ItemTitle { get; set; }
        public string Unit { get; set; }
        public int? TransItemType { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? Price { get; set; }
        public decimal? Amount { get; set; }
        public string OrderCue { get; set; }
        public int? PrepareType { get; set; }
        public string OrderUserCode { get; set; }
        public string OrderTerminal { get; set; }
        public DateTime? OrderTime { get; set; }
        public string VoidReason { get; set; }
        public int? HastenCount { get; set; }
    }

    public class Receipt
    {
        /// <summary>
        /// TransactionItems has no initializer, so it is null until set.
        /// </summary>
        public Transaction Transaction { get; set; }
        public List<TransactionItem> TransactionItems { get; set; }
    }

    public class Item
    {
        public Guid ItemId { get; set; }
        public Guid ItemCatelogId { get; set; }
        public string Title { get; set; }
        public bool Enabled { get; set; }
        public decimal? CostPrice { get; set; }
        public decimal? Price { get; set; }
        public string Unit { get; set; }
        public string ProduceDepartment { get; set; }
        public bool CanOverridePrice { get; set; }
        public string IndexCode { get; set; }
        public string ShortCut { get; set; }
        public string ImgFileName { get; set; }
    }

    public class ItemCatelog
    {
        public Guid ItemCatelogId { get; set; }
        public string Title { get; set; }
        public string IndexCode { get; set; }
    }

    public class OrderCue
    {
        public Guid OrderCueId { get; set; }
        public string Cue { get; set; }
        public string IndexCode { get; set; }
    }

    public class ItemVoidReason
    {
        public Guid ItemVoidReasonId { get; set; }
        public string Reason { get; set; }
        public string IndexCode { get; set; }
    }

    public class DailyStatusReport
    {
        /// <summary>
        /// Both lists start empty and stay non-null unless set to null, so a report with no data
        /// enumerates without a check.
        /// </summary>
        public List<DailyStatusTransaction> TransactionStatus { get; set; } = new List<DailyStatusTransaction>();
        public List<DailyStatusItemCategroy> ItemCategroyStatus { get; set; } = new List<DailyStatusItemCategroy>();
    }

    /// <summary>The transactions of one State in the period, counted and summed.</summary>
    public class DailyStatusTransaction
    {
        public int State { get; set; }
        public int TotalCount { get; set; }
        public int TotalCustomerCount { get; set; }
        /// <summary>
        /// Unlike Transaction's totals these are plain decimal: a group with nothing to sum holds
        /// 0, not null.
        /// </summary>
        public decimal TotalItemConsumptionAmount { get; set; }
        public decimal TotalRoomConsumptionAmount { get; set; }
        public decimal CashAmount { get; set; }
        public decimal TotalGiftAmount { get; set; }
        public decimal CouponsAmount { get; set; }
        public decimal TotalDiscountAmount { get; set; }
        public decimal ConcessionAmount { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal TotalPaiedAmount { get; set; }
    }

    /// <summary>The ordered items of the completed transactions of one catalogue: money and quantity.</summary>
    public class DailyStatusItemCategroy
    {
        public string ItemCateLogTitle { get; set; }
        public decimal ConsumptionAmount { get; set; }
        public decimal Amount { get; set; }
    }

    public class MergeTransactionReport
    {
        public string MergedFromRoomTitle { get; set; }
        public string MergedFromTransSerialNumber { get; set; }
        public string MergedToRoomTitle { get; set; }
        public string MergedToTransSerialNumber { get; set; }
        /// <summary>
        /// Not nullable: a report built without it holds DateTime.MinValue.
        /// </summary>
        public DateTime Datetime { get; set; }
        public string UserCode { get; set; }
    }
}
