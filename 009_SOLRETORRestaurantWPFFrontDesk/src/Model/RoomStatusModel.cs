using System;

namespace SOLRETOR.Restaurant.WPF.FrontDesk.Model
{
    /// <summary>
    /// A room on the room board: the RoomStatus read model with its status as RoomStatusEnum and the
    /// open transaction's id (Guid.Empty for none).
    /// </summary>
    public class RoomStatusModel
    {
        public Guid RoomId { get; set; }
        public string RoomTitle { get; set; }
        public Guid FloorId { get; set; }
        public string FloorTitle { get; set; }
        public RoomStatusEnum Status { get; set; }
        public bool Enabled { get; set; }
        public Guid TransactionId { get; set; }
        public string RoomShortCut { get; set; }
        public int? ExtTransCustomerCount { get; set; }
        public string ExtTransSerialNumber { get; set; }
        public DateTime? ExtTransStartTime { get; set; }
        public decimal? ExtTransTotalAmount { get; set; }
        public decimal? ExtTransTotalItemConsumptionAmount { get; set; }
        public decimal? ExtTransTotalRoomConsumptionAmount { get; set; }
    }
}
