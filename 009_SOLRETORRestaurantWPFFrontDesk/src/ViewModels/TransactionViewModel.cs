/*
 * Drives the front-desk screen for one open transaction. On navigation it reads the transaction id
 * from the "transid" parameter, sends a check-out command, and loads the receipt into bindable
 * header fields and the TransactionItems list. CommandExecute routes typed keys to registration,
 * ordering, payment, item voiding, hastening, raising or voiding the whole bill. Each domain call
 * gets a service from DoaminServiceAgencyFactory and closes it in a finally block. Other screens
 * and dialogs are reached only through the Prism event aggregator, either as navigation requests
 * to MainRegion or as show-view events whose callbacks refresh the data.
 */
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using SOLRETOR.Restaurant.Command.Transaction;
using SOLRETOR.Restaurant.DomainService.Interface;
using SOLRETOR.Restaurant.ReadModel;
using SOLRETOR.Restaurant.WPF.FrontDesk.Events;
using SOLRETOR.Restaurant.WPF.FrontDesk.ViewModels;
using SOLRETOR.Restaurant.WPF.FrontDesk.Views;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SOLRETOR.Framework.WPF.Shell.Infrastructure.Module;
using SOLRETOR.Restaurant.ReadModel.Entities;
using SOLRETOR.Restaurant.WPF.FrontDesk.Model;
using System.Windows;
using SOLRETOR.Framework.WPF.Shell.Infrastructure;

namespace SOLRETOR.Restaurant.WPF.FrontDesk.ViewModels
{
    /// <summary>
    /// NonShared makes MEF build a fresh instance per import. Together with IsNavigationTarget and
    /// KeepAlive returning false, this means each visit starts with empty state.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export]
    public class TransactionViewModel : ViewModelBase, INavigationAware, IRegionMemberLifetime
    {
        private Guid _transactionId;
        public event EventHandler SetFocusEvent;
        private string _commandText; //命令键值

        public ICommand CommandExecuteCommand { get; private set; }

        public Guid TransactionId
        {
            get { return _transactionId; }
            set { _transactionId = value; NotifyPropertyChanged("TransactionId"); }
        }

        public string CommandText
        {
            get { return _commandText; }
            set { _commandText = value; NotifyPropertyChanged("CommandText"); }
        }

        /// <summary>
        /// Set on each receipt load. The header properties are copied from it rather than bound to
        /// it, so changing it alone does not update the view.
        /// </summary>
        private Transaction Transaction { get; set; }

        private TransactionRoom TransactionRoom { get; set; }

        public ObservableCollection<OrderedTransItemModel> TransactionItems { get; set; }

        /// <summary>
        /// Shared by the void, hasten and raise commands, which ask ShowItemSelectForm to fill it
        /// when it is null. It is not cleared after a command, and setting it raises no change
        /// notification.
        /// </summary>
        public OrderedTransItemModel SelectedTransItem { get; set; }

        private string _serialNumber;//流水号
        public string SerialNumber
        {
            get
            {
                return _serialNumber;
            }
            set
            {
                _serialNumber = value;
                NotifyPropertyChanged("SerialNumber");
            }
        }

        private string _userCode;
        public string UserCode
        {
            get
            {
                return _userCode;
            }
            set
            {
                _userCode = value;
                this.NotifyPropertyChanged("UserCode");
            }
        }
        private string _startTime;
        public string StartTime
        {
            get
            {
                return _startTime;
            }
            set
            {
                _startTime = value;

                this.NotifyPropertyChanged("StartTime");
            }
        }

        private decimal _totalAmount;
        public decimal TotalAmount
        {
            get
            {
                return _totalAmount;
            }
            set
            {
                _totalAmount = value;
                this.NotifyPropertyChanged("TotalAmount");
            }
        }

        private decimal _totalItemConsumptionAmount;
        public decimal TotalItemConsumptionAmount
        {
            get
            {
                return _totalItemConsumptionAmount;
            }
            set
            {
                _totalItemConsumptionAmount = value;
                this.NotifyPropertyChanged("TotalItemConsumptionAmount");
            }
        }

        /// <summary>
        /// 事件总线
        /// </summary>
        private IEventAggregator eventAggregator;

        public TransactionViewModel()
        {
            // Resolves the aggregator through the global ServiceLocator, so the locator must be
            // configured before this view model is created.
            eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            TransactionItems = new ObservableCollection<OrderedTransItemModel>();
            // The bound command passes the typed key text straight to CommandExecute.
            CommandExecuteCommand = new DelegateCommand<string>(this.CommandExecute);
        }

        private void OrderClick(object e)
        {
            ShowOrderItemView();
        }

        private void BackClick(object e)
        {
            // Returns to the room-status view in MainRegion. Used by the "F" key and after a bill
            // void completes.
            this.eventAggregator.GetEvent<RequestNavigateEvent>()
                .Publish(new RequestNavigateEventContext(SOLRETORRegionType.MainRegion, ModuleInfo.ModuleId, new Uri("SOLRETOR.Restaurant.WPF.FrontDesk.Views.RoomStatus.RoomStatusView", UriKind.Relative)));
        }

        /// <summary>
        /// 销单
        /// </summary>
        private void VoidTransactionClick()
        {
            // Answering No leaves the bill untouched and stays on this screen.
            if (System.Windows.MessageBox.Show("是否确认销单？", "销单", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
            {
                return;
            }

            IRSTRestaurantDomainService service = DoaminServiceAgencyFactory.GetDomainServiceAgency();
            try
            {
                VoidTransaction cmd = new VoidTransaction()
                {
                    TransactionId = TransactionId
                };
                service.ExecuteVoidTransactionCmd(cmd);
            }
            finally
            {
                // The service is closed even when the void command throws. In that case the
                // exception propagates and BackClick is skipped, so the user stays here.
                DoaminServiceAgencyFactory.CloseService(service);
                
            }
            BackClick(null);
        }
        /// <summary>
        /// 显示交易项列表
        /// </summary>
        public void ShowOrderItemView()
        {
            // The order screen receives the transaction id and, as backurl, this view's name, so
            // it has a way back here.
            UriQuery query = new UriQuery();
            query.Add("transid", TransactionId.ToString());
            query.Add("backurl", "SOLRETOR.Restaurant.WPF.FrontDesk.Views.TransactionView");
            this.eventAggregator.GetEvent<RequestNavigateEvent>()
              .Publish(new RequestNavigateEventContext(SOLRETORRegionType.MainRegion, ModuleInfo.ModuleId, new Uri("SOLRETOR.Restaurant.WPF.FrontDesk.Views.OrderView" + query.ToString(), UriKind.Relative)));
        }

        /// <summary>
        /// 命令执行
        /// </summary>
        /// <param name="commandKey"></param>
        private void CommandExecute(string commandKey)
        {
            // The key is trimmed and upper-cased before matching, so " xd " selects the bill void.
            // Any unmatched key, including an empty one, falls back to the order screen.
            switch (commandKey.Trim().ToUpper())
            {
                case "K"://到/离店登记
                    ShowTransactionRoom();
                    break;
                case "D"://点菜
                    ShowOrderItemView();
                    break;
                case "J"://收银结算
                    DoCashPaymentCommand();
                    break;
                case "T"://销品
                    VoidItemClick();
                    break;
                case "F"://功能键
                    BackClick(null);
                    break;
                case "C"://催菜
                    HastenOrderClick();
                    break;
                case "Q"://起菜
                    RaiseOrderClick();
                    break;
                case "XD"://销单
                    VoidTransactionClick();
                    break;
                default:
                    ShowOrderItemView();
                    break;
            }
        }

        /// <summary>
        /// 校验交易单
        /// </summary>
        private void CheckOutTransaction()
        {
            IRSTRestaurantDomainService service = DoaminServiceAgencyFactory.GetDomainServiceAgency();
            try
            {
                // Sent on every navigation to this view, and GetReceipt runs only after this call
                // returns.
                CheckOutTransaction checkOut = new CheckOutTransaction()
                {
                    TransactionId = TransactionId
                };
                service.ExecuteCheckOutTransactionCmd(checkOut);
            }
            finally
            {
                DoaminServiceAgencyFactory.CloseService(service);
                
            }
        }

        /// <summary>
        /// 显示到店离店登记界面
        /// </summary>
        private void ShowTransactionRoom()
        {
            // These defaults are kept when the transaction has no room record, so the event is
            // then published with empty ids and an empty title.
            Guid roomId = Guid.Empty;
            string roomTitle = "";
            Guid transactionId = Guid.Empty;
            Guid transRoomId = Guid.Empty;
            IRSTRestaurantDomainService service = DoaminServiceAgencyFactory.GetDomainServiceAgency();
            try
            {
                // Only the first room record of the transaction is used.
                TransactionRoom tranRoom = service.GetTransactionRoomByTransId(TransactionId).FirstOrDefault();
                if (tranRoom != null)
                {
                    // Null ids from the read model collapse to Guid.Empty.
                    roomId = tranRoom.RoomId ?? Guid.Empty;
                    roomTitle = tranRoom.RoomTitle;
                    transactionId = tranRoom.TransactionId ?? Guid.Empty;
                    transRoomId = tranRoom.TransactionRoomId;
                }
                // The callback captures the local ids, not the view model's TransactionId. It
                // sends UpdateTransactionInfo only when the dialog result is true, with null
                // counting as false.
                eventAggregator.GetEvent<ShowTransactionRoomViewEvent>().Publish(new ShowTransactionRoomViewHandler(true, transactionId, transRoomId, roomId, roomTitle, (result, callBack) =>
                {
                    if (result ?? false)
                    {
                        UpdateTransactionInfo updateCmd = new UpdateTransactionInfo()
                        {
                            CustomerCompany = callBack.CustomerCompany,
                            CustomerCount = callBack.CustomerCount,
                            CustomerName = callBack.CustomerName,
                            CustomerPhone = callBack.CustomerPhone,
                            Remark = callBack.Remark,
                            RoomFeePlanId = callBack.RoomFeePlanId,
                            RoomFeeType = callBack.RoomFeeType,
                            ManualNumber = callBack.ManualNumber,
                            TransactionId = transactionId,
                            TransactionRoomId = transRoomId
                        };
                        service.ExecuteUpdateTransactionInfoCmd(updateCmd);
                    }
                }));
            }
            finally
            {
                DoaminServiceAgencyFactory.CloseService(service);
            }
        }

        /// <summary>
        /// 加载交易项
        /// </summary>
        public void GetTransactionItems()
        {
            IRSTRestaurantDomainService service = DoaminServiceAgencyFactory.GetDomainServiceAgency();
            try
            {
                // Rebuilds the list from confirmed items only, wrapping each in
                // OrderedTransItemModel. Unlike GetReceipt, it leaves the header amounts
                // untouched.
                IList<TransactionItem> trans = service.GetTransactionItemConfirmedByTransId(this.TransactionId);
                TransactionItems.Clear();
                foreach (var t in trans)
                {
                    TransactionItems.Add(new OrderedTransItemModel(t));
                }
            }
            finally
            {
                DoaminServiceAgencyFactory.CloseService(service);
            }
        }

        /// <summary>
        /// 销品
        /// </summary>
        private void VoidItemClick()
        {
            if (SelectedTransItem == null)
            {
                // With nothing selected, the picker is offered only food items.
                ShowItemSelectForm(TransactionItems.Where(g => g.TransItemTypeId == TransItemTypeEnum.Food));
            }
            // Checks the selection again after the picker, so the void-reason dialog opens only
            // for a selected food item. A selected item of another type does nothing.
            if (SelectedTransItem != null && SelectedTransItem.TransItemTypeId == TransItemTypeEnum.Food)
            {
                eventAggregator.GetEvent<ShowVoidReasonViewEvent>().Publish(new ShowVoidReasonViewHandler(SelectedTransItem, (result) =>
                    {
                        //刷新项目列表
                        if (result)
                        {
                            // A confirmed void reloads the whole receipt, so the totals and the
                            // item list are both read again.
                            GetReceipt();
                        }
                    }
                ));
            }
        }

        /// <summary>
        /// 催菜
        /// </summary>
        private void HastenOrderClick()
        {
            if (SelectedTransItem == null)
            {
                // Hastening applies only to non-package items whose prepare type is Prepare, and
                // the same filter guards the command below.
                this.ShowItemSelectForm(TransactionItems.Where(g => g.TransItemTypeId != TransItemTypeEnum.Package && g.PrepareType == ItemPrepareTypeEnum.Prepare));
            }
            if (SelectedTransItem != null && SelectedTransItem.TransItemTypeId != TransItemTypeEnum.Package && SelectedTransItem.PrepareType == ItemPrepareTypeEnum.Prepare)
            {
                IRSTRestaurantDomainService service = DoaminServiceAgencyFactory.GetDomainServiceAgency();
                try
                {
                    HastenOrder cmd = new HastenOrder()
                    {
                        TransactionId = TransactionId,
                        TransactionItemId = SelectedTransItem.TransactionItemId
                    };
                    service.ExecuteHastenOrderCmd(cmd);
                }
                finally
                {
                    DoaminServiceAgencyFactory.CloseService(service);
                }
            }
        }

        /// <summary>
        /// 起菜
        /// </summary>
        private void RaiseOrderClick()
        {
            if (SelectedTransItem == null)
            {
                // Raising applies only to non-package items whose prepare type is MakeBeforeEat,
                // and the check below repeats that filter.
                this.ShowItemSelectForm(TransactionItems.Where(g => g.TransItemTypeId != TransItemTypeEnum.Package && g.PrepareType == ItemPrepareTypeEnum.MakeBeforeEat));
            }
            if (SelectedTransItem != null && SelectedTransItem.PrepareType == ItemPrepareTypeEnum.MakeBeforeEat && SelectedTransItem.TransItemTypeId != TransItemTypeEnum.Package)
            {
                IRSTRestaurantDomainService service = DoaminServiceAgencyFactory.GetDomainServiceAgency();
                try
                {
                    RaiseTransactionItem cmd = new RaiseTransactionItem()
                    {
                        TransactionId = TransactionId,
                        TransactionItemId = SelectedTransItem.TransactionItemId
                    };
                    service.ExecuteRaiseTransactionItemCmd(cmd);
                    // Reloads only the confirmed items after the raise, leaving the header totals
                    // as they were.
                    GetTransactionItems();
                }
                finally
                {
                   
                    DoaminServiceAgencyFactory.CloseService(service);
                }
            }
        }

        private void ShowItemSelectForm(IEnumerable transactionItems)
        {
            // The two lists are parallel: entry i of displayColumnsTitle is the header for the
            // property named by entry i of displayColumns. Extend them together.
            List<string> displayColumns = new List<string>();
            List<string> displayColumnsTitle = new List<string>();
            displayColumns.Add("ItemTitle"); //品名
            displayColumnsTitle.Add("品名");
            displayColumns.Add("Price"); //单价
            displayColumnsTitle.Add("单价");
            displayColumns.Add("Quantity"); //数量
            displayColumnsTitle.Add("数量");
            displayColumns.Add("Unit"); //单位
            displayColumnsTitle.Add("单位");
            eventAggregator.GetEvent<ShowLookUpDialogViewEvent>().Publish(new ShowLookUpDialogViewHandler(transactionItems, displayColumnsTitle, displayColumns, false, 390, "请选择菜品", (result, selectedItems) =>
                                {
                                    if (result != null && result == true)
                                    {
                                        // Takes the first selected row as the current item. The
                                        // cast requires the passed collection to hold
                                        // OrderedTransItemModel objects, which all three callers
                                        // supply.
                                        this.SelectedTransItem = (OrderedTransItemModel)selectedItems.First(); //获得用户选择的行
                                    }
                                }));

        }

        /// <summary>
        /// 加载小票信息
        /// </summary>
        private void GetReceipt()
        {
            IRSTRestaurantDomainService service = DoaminServiceAgencyFactory.GetDomainServiceAgency();
            try
            {
                Receipt receipt = service.GetReceipt(this.TransactionId);
                this.Transaction = receipt.Transaction;
                this.SerialNumber = Transaction.SerialNumber;
                // A missing start time shows the current time, and missing totals show 0.
                this.StartTime = Transaction.StartTime.GetValueOrDefault( DateTime.Now).ToLongTimeString();
                this.TotalAmount = Transaction.TotalAmount.GetValueOrDefault(0);
                this.UserCode = Transaction.UserCode;
                this.TotalItemConsumptionAmount = Transaction.TotalItemConsumptionAmount.GetValueOrDefault(0);
                // The item list is rebuilt from the receipt, replacing whatever
                // GetTransactionItems or a previous load put there.
                this.TransactionItems.Clear();
                foreach (var t in receipt.TransactionItems)
                {
                    this.TransactionItems.Add(new OrderedTransItemModel(t));
                }
            }
            finally
            {
                DoaminServiceAgencyFactory.CloseService(service);
                
            }

        }

        /// <summary>
        /// 显示交易结算界面
        /// </summary>
        public void DoCashPaymentCommand()
        {
            // Uses the same query shape as ShowOrderItemView, so the payment view can return to
            // this screen.
            UriQuery query = new UriQuery();
            query.Add("transid", TransactionId.ToString());
            query.Add("backurl", "SOLRETOR.Restaurant.WPF.FrontDesk.Views.TransactionView");
            this.eventAggregator.GetEvent<RequestNavigateEvent>()
              .Publish(new RequestNavigateEventContext(SOLRETORRegionType.MainRegion, ModuleInfo.ModuleId, new Uri("SOLRETOR.Restaurant.WPF.FrontDesk.Views.TransactionPaymentView" + query.ToString(), UriKind.Relative)));
        }

        #region 事件处理
        /// <summary>
        /// 加载之前
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <returns></returns>
        public bool IsNavigationTarget(Microsoft.Practices.Prism.Regions.NavigationContext navigationContext)
        {
            // Returning false makes Prism create a new view for the next navigation instead of
            // reusing this one.
            return false;
        }
        /// <summary>
        /// 当离开时
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(Microsoft.Practices.Prism.Regions.NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// 当加载时
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(Microsoft.Practices.Prism.Regions.NavigationContext navigationContext)
        {
            // Expects a "transid" parameter holding a GUID string; Guid.Parse throws if it is
            // absent or malformed. The id must be set first because the check-out command and the
            // receipt load both read it.
            this.TransactionId = Guid.Parse(navigationContext.Parameters["transid"]);
            this.CheckOutTransaction();//签单
            this.GetReceipt();
        }

        public bool KeepAlive
        {
            // False lets Prism remove the view from the region once it is navigated away from.
            get { return false; }
        }
        #endregion
    }
}
