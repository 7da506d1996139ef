using System;
using System.Collections.Generic;
using System.ServiceModel;
using SOLRETOR.Restaurant.Command.Item;
using SOLRETOR.Restaurant.Command.ItemCatelog;
using SOLRETOR.Restaurant.Command.OrderCue;
using SOLRETOR.Restaurant.Command.Transaction;
using SOLRETOR.Restaurant.ReadModel.Entities;

namespace SOLRETOR.Restaurant.DomainService.Interface
{
    /// <summary>
    /// The restaurant domain service: called in-process by the web areas (flat arguments) and over
    /// WCF by the WPF modules (command objects). Overloads carry distinct operation names. A command
    /// that fails returns IsSuccess false in-process and is a FaultException over WCF.
    /// </summary>
    [ServiceContract]
    public interface IRSTRestaurantDomainService
    {
        /// <summary>Throws a FaultException when the function is not granted.</summary>
        [OperationContract]
        bool IsFunctionAuthorized(int functionNo);

        // Rooms and floors
        [OperationContract]
        List<Floor> GetAllFloor();
        [OperationContract]
        List<RoomStatus> GetAllRoomStatus();
        [OperationContract]
        RoomStatus GetRoomStatusByRoomId(Guid roomId);
        [OperationContract]
        List<RoomFeePlan> GetAllRoomFeePlan();

        // Transactions
        [OperationContract]
        Transaction GetTransactionById(Guid transactionId);
        [OperationContract]
        List<TransactionRoom> GetTransactionRoomByTransId(Guid transactionId);
        [OperationContract]
        List<TransactionItem> GetTransactionItemConfirmedByTransId(Guid transactionId);
        [OperationContract]
        List<TransactionItem> GetTransactionItemNotConfirmedByTransId(Guid transactionId);
        [OperationContract]
        Receipt GetReceipt(Guid transactionId);
        [OperationContract]
        List<Transaction> SearchTransactionsHeld(string keyword);
        [OperationContract]
        List<Transaction> GetTransactionsByTransSerialNumOrDateRange(string serialNumber, DateTime startDate, DateTime endDate);
        [OperationContract]
        DailyStatusReport GetDailyStatusReport(DateTime startDate, DateTime endDate);
        [OperationContract]
        List<MergeTransactionReport> GetMergeTransactionReport(DateTime startDate, DateTime endDate);

        /// <summary>
        /// Name gives the flat-argument overload its own operation. WCF rejects a contract with two
        /// operations of one name, and clients bind to these names, so they must not change.
        /// </summary>
        [OperationContract(Name = "ExecuteOpenRoomCmdByArgs")]
        CommandResult ExecuteOpenRoomCmd(Guid roomId, string userCode, string customerName, int customerCount, string customerPhone, string customerCompany, Guid roomFeePlanId, int roomFeeType, string remark, string manualNumber);
        /// <summary>
        /// Without a Name, the command-object overload keeps the method name as its operation name.
        /// </summary>
        [OperationContract]
        CommandResult ExecuteOpenRoomCmd(OpenRoom cmd);
        [OperationContract]
        CommandResult ExecuteChangeRoomCmd(ChangeRoom cmd);
        [OperationContract]
        CommandResult ExecuteMergeTransactionCmd(MergeTransaction cmd);
        [OperationContract(Name = "ExecuteCompleteTransactionCmdByArgs")]
        CommandResult ExecuteCompleteTransactionCmd(Guid transactionId, string userCode);
        [OperationContract]
        CommandResult ExecuteCompleteTransactionCmd(CompleteTransaction cmd);
        /// <summary>
        /// Payment has no flat form, so in-process callers build the command object too.
        /// </summary>
        [OperationContract]
        CommandResult ExecutePaymentCmd(Payment cmd);
        [OperationContract]
        CommandResult ExecuteCancelPaymentCmd(CancelPayment cmd);
        [OperationContract]
        CommandResult ExecuteHoldTransactionCmd(HoldTransaction cmd);
        [OperationContract]
        CommandResult ExecuteVoidTransactionCmd(VoidTransaction cmd);
        [OperationContract]
        CommandResult ExecuteCheckOutTransactionCmd(CheckOutTransaction cmd);
        [OperationContract]
        CommandResult ExecuteUpdateTransactionInfoCmd(UpdateTransactionInfo cmd);

        // Transaction items
        [OperationContract(Name = "ExecuteOrderItemCmdByArgs")]
        CommandResult ExecuteOrderItemCmd(Guid itemId, Guid transactionId, Guid transactionItemId, int transItemType, decimal quantity, decimal price, string orderCue, int prepareType, string orderUserCode, string orderTerminal, DateTime? orderTime);
        /// <summary>
        /// The flat overload above takes itemId before transactionId, unlike the property order of
        /// OrderItem; positional callers must keep that order.
        /// </summary>
        [OperationContract]
        CommandResult ExecuteOrderItemCmd(OrderItem cmd);
        [OperationContract]
        CommandResult ExecuteRemoveTransItemCmd(RemoveItem cmd);
        [OperationContract(Name = "ExecuteConfirmOrderCmdByArgs")]
        CommandResult ExecuteConfirmOrderCmd(Guid transactionId);
        [OperationContract]
        CommandResult ExecuteConfirmOrderCmd(ConfirmOrder cmd);
        /// <summary>
        /// The flat form identifies the item by itemId, as VoidTransactionItem does, not by a
        /// transaction item id.
        /// </summary>
        [OperationContract(Name = "ExecuteVoidTransactionItemCmdByArgs")]
        CommandResult ExecuteVoidTransactionItemCmd(Guid transactionId, Guid itemId, decimal quantity, string voidReason, string userCode);
        [OperationContract]
        CommandResult ExecuteVoidTransactionItemCmd(VoidTransactionItem cmd);
        [OperationContract(Name = "ExecuteRaiseTransactionItemCmdByArgs")]
        CommandResult ExecuteRaiseTransactionItemCmd(Guid transactionId, Guid transactionItemId, string userCode);
        [OperationContract]
        CommandResult ExecuteRaiseTransactionItemCmd(RaiseTransactionItem cmd);
        [OperationContract(Name = "ExecuteHastenOrderCmdByArgs")]
        CommandResult ExecuteHastenOrderCmd(Guid transactionId, Guid transactionItemId, string userCode);
        [OperationContract]
        CommandResult ExecuteHastenOrderCmd(HastenOrder cmd);

        // Items
        [OperationContract]
        List<Item> GetAllItem();
        [OperationContract]
        Item GetItemById(Guid itemId);
        [OperationContract]
        List<Item> GetItemByItemCatelogId(Guid itemCatelogId);
        /// <summary>True when another item than excludeItemId holds the index code.</summary>
        [OperationContract]
        bool ItemIndexCodeExist(Guid excludeItemId, string indexCode);
        /// <summary>
        /// Flat forms take title before itemCatelogId, unlike the property order of CreateItem; the
        /// flat form of UpdateItem puts itemId first.
        /// </summary>
        [OperationContract(Name = "ExecuteCreateItemCmdByArgs")]
        CommandResult ExecuteCreateItemCmd(string title, Guid itemCatelogId, bool enabled, decimal costPrice, decimal price, string unit, string produceDepartment, bool canOverridePrice, string indexCode, string shortCut, string imgFileName);
        [OperationContract]
        CommandResult ExecuteCreateItemCmd(CreateItem cmd);
        [OperationContract(Name = "ExecuteUpdateItemCmdByArgs")]
        CommandResult ExecuteUpdateItemCmd(Guid itemId, string title, Guid itemCatelogId, bool enabled, decimal costPrice, decimal price, string unit, string produceDepartment, bool canOverridePrice, string indexCode, string shortCut, string imgFileName);
        [OperationContract]
        CommandResult ExecuteUpdateItemCmd(UpdateItem cmd);
        /// <summary>
        /// Delete operations take only the id; the flat and command forms carry the same single
        /// Guid.
        /// </summary>
        [OperationContract(Name = "ExecuteDeleteItemCmdByArgs")]
        CommandResult ExecuteDeleteItemCmd(Guid itemId);
        [OperationContract]
        CommandResult ExecuteDeleteItemCmd(DeleteItem cmd);

        // Item catalogues
        [OperationContract]
        List<ItemCatelog> GetAllItemCatelog();
        [OperationContract]
        ItemCatelog GetItemCatelogById(Guid itemCatelogId);
        /// <summary>True when another catalogue than excludeItemCatelogId holds the index code.</summary>
        [OperationContract]
        bool ItemCatelogIndexCodeExist(Guid excludeItemCatelogId, string indexCode);
        /// <summary>
        /// Catalogue create and update exist only in flat form, so they need no operation Name.
        /// </summary>
        [OperationContract]
        CommandResult ExecuteCreateItemCatelogCmd(string title, string indexCode);
        [OperationContract]
        CommandResult ExecuteUpdateItemCatelogCmd(Guid itemCatelogId, string title, string indexCode);
        [OperationContract(Name = "ExecuteDeleteItemCatelogCmdByArgs")]
        CommandResult ExecuteDeleteItemCatelogCmd(Guid itemCatelogId);
        [OperationContract]
        CommandResult ExecuteDeleteItemCatelogCmd(DeleteItemCatelog cmd);

        // Order cues and item void reasons
        [OperationContract]
        List<OrderCue> GetAllOrderCue();
        /// <summary>
        /// The cue argument becomes CreateOrderCue.OrderCue in the command form.
        /// </summary>
        [OperationContract(Name = "ExecuteCreateOrderCueCmdByArgs")]
        CommandResult ExecuteCreateOrderCueCmd(string cue, string indexCode);
        [OperationContract]
        CommandResult ExecuteCreateOrderCueCmd(CreateOrderCue cmd);
        [OperationContract(Name = "ExecuteDeleteOrderCueCmdByArgs")]
        CommandResult ExecuteDeleteOrderCueCmd(Guid orderCueId);
        [OperationContract]
        CommandResult ExecuteDeleteOrderCueCmd(DeleteOrderCue cmd);
        [OperationContract]
        List<ItemVoidReason> GetAllItemVoidReason();
        /// <summary>
        /// Void reasons too have only flat forms and no command objects.
        /// </summary>
        [OperationContract]
        CommandResult ExecuteCreateItemVoidReasonCmd(string reason, string indexCode);
        [OperationContract]
        CommandResult ExecuteDeleteItemVoidReasonCmd(Guid itemVoidReasonId);
    }
}
