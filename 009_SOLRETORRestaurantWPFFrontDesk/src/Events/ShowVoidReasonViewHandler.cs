using System;
using SOLRETOR.Restaurant.WPF.FrontDesk.Model;

namespace SOLRETOR.Restaurant.WPF.FrontDesk.Events
{
    /// <summary>
    /// Payload of the void-reason dialog event: the bill line to void, and a callback told whether
    /// it was voided.
    /// </summary>
    public class ShowVoidReasonViewHandler
    {
        public ShowVoidReasonViewHandler(OrderedTransItemModel transactionItem, Action<bool> callback)
        {
            TransactionItem = transactionItem;
            Callback = callback;
        }

        public OrderedTransItemModel TransactionItem { get; set; }

        public Action<bool> Callback { get; set; }
    }
}
