/*
 * Carries a request to open the arrival/departure registration view for one transaction room,
 * along with a callback that returns the edited guest and room-fee details. TransactionViewModel
 * publishes it on ShowTransactionRoomViewEvent with ForUpdateTransaInfo set to true. Its callback
 * sends an UpdateTransactionInfo command only when the bool? result is true.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using SOLRETOR.Restaurant.ReadModel.Entities;
using SOLRETOR.Restaurant.Command.Transaction;
using SOLRETOR.Restaurant.ReadModel;
using SOLRETOR.Restaurant.DomainService.Interface;
using Microsoft.Practices.Prism.Events;

namespace SOLRETOR.Restaurant.WPF.FrontDesk.Events
{
    public class ShowTransactionRoomViewHandler
    {
        /// <summary>
        /// Stores each argument unchanged. TransactionViewModel passes Guid.Empty ids and an empty
        /// title when the transaction has no room record.
        /// </summary>
        public ShowTransactionRoomViewHandler(bool forUpdateTransaInfo, Guid transactionId, Guid transRoomId, Guid roomId, string roomTitle, Action<bool?, ShowTransactionRoomViewCallBack> callback)
        {
            RoomTitle = roomTitle;
            RoomId = roomId;
            TransactionId = transactionId;
            TransRoomId = transRoomId;
            ForUpdateTransaInfo = forUpdateTransaInfo;
            Callback = callback;
        }

        public Action<bool?, ShowTransactionRoomViewCallBack> Callback { get; set; }

        /// <summary>
        /// 房间名称
        /// </summary>
        public string RoomTitle { get; set; }

        public Guid RoomId { get; set; }

        public Guid TransactionId { get; set; }

        public Guid TransRoomId { get; set; }

        /// <summary>
        /// 是否为修改交易单 true-》修改交易单   false-》到离店登记
        /// </summary>
        public bool ForUpdateTransaInfo { get; set; }
    }

    /// <summary>
    /// Holds the values entered in the view, and TransactionViewModel copies each property into the
    /// field of the same name on UpdateTransactionInfo.
    /// </summary>
    public class ShowTransactionRoomViewCallBack
    {
       //房号登记和交易信息更改界面 公有属性
       public string ManualNumber { get; set; } //人工编号
       public string CustomerName { get; set; }  //顾客名称
       public int CustomerCount { get; set; } //用餐/入住人数
       public string CustomerPhone { get; set; }  //顾客联系电话
       public string CustomerCompany { get; set; } //公司
       public string Remark { get; set; } //备注
       public Guid RoomFeePlanId { get; set; } //房费计划标识
       public int RoomFeeType { get; set; }  //房费类型
    }
}
