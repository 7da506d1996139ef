/*
 * Opens modal dialogs in response to Prism events. The constructor subscribes one handler per
 * event. Each handler builds a window owned by the main window, wires it to its view model, shows
 * it modally and reports back through the callback carried in the event's message. Results are
 * gathered in each window's Closed handler, so the callback runs as the dialog closes, before
 * ShowDialog returns.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using SOLRETOR.Restaurant.DomainService.Interface;
using SOLRETOR.Restaurant.WPF.FrontDesk.ViewModels;
using SOLRETOR.Restaurant.WPF.FrontDesk.Events;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using SOLRETOR.Restaurant.ReadModel.Entities;

namespace SOLRETOR.Restaurant.WPF.FrontDesk.Services
{
    [Export]
    public class DialogService
    {
        private IEventAggregator eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        
        /// <summary>
        /// Subscriptions are made here, so no dialog opens for these events until an instance of
        /// this service has been created.
        /// </summary>
        public DialogService()
        {
            this.eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            eventAggregator.GetEvent<ShowTransactionRoomViewEvent>().Subscribe(ShowTransactionRoomViewDialog);
            eventAggregator.GetEvent<ShowVoidReasonViewEvent>().Subscribe(ShowVoidReasonViewDialog);
            eventAggregator.GetEvent<ShowLookUpDialogViewEvent>().Subscribe(ShowLookupViewDialog);
        }

        public void ShowTransactionRoomViewDialog(ShowTransactionRoomViewHandler message)
        {
            var dialog = new Views.TransactionRoomView();
            var vm = new TransactionRoomViewModel();   
            var callBack = new ShowTransactionRoomViewCallBack();
           
            dialog.Owner = Application.Current.MainWindow;
            vm.RoomId = message.RoomId;
            vm.RoomTitle = message.RoomTitle;            
                        
            vm.TransactionId = message.TransactionId;
            vm.TransRoomId = message.TransRoomId;

            // Existing transaction details are loaded only when the message asks for an update.
            // Otherwise the view model starts from the room and transaction values set above.
            if (message.ForUpdateTransaInfo)
            {
                vm.GetTransactionInfo();
            }

            dialog.DataContext = vm;

            dialog.Closed += (s, e) =>
            {
                callBack.CustomerCompany = vm.CustomerCompany;
                callBack.CustomerCount = vm.CustomerCount;
                callBack.CustomerName = vm.CustomerName;
                callBack.CustomerPhone = vm.CustomerPhone;
                callBack.Remark = vm.Remark;
                // With no fee plan selected, RoomFeePlanId keeps whatever default the callback
                // object has.
                if (vm.SelectedRoomFeePlan != null)
                {
                    callBack.RoomFeePlanId = vm.SelectedRoomFeePlan.RoomFeePlanId;
                }
                callBack.RoomFeeType = vm.RoomFeeType;
                callBack.ManualNumber = vm.ManualNumber;
                message.Callback.Invoke(dialog.DialogResult, callBack);
            };                       

            dialog.ShowDialog();
        }

        public void ShowVoidReasonViewDialog(ShowVoidReasonViewHandler message)
        {
            var dialog = new Views.VoidReasonView();
            var vm = new VoidReasonViewModel();
            dialog.Owner = Application.Current.MainWindow;

            // The view model, not the window, decides when to close, and the callback receives the
            // view model's own DialogResult.
            vm.RequestClose += (s, e) =>
                {
                    dialog.Close();
                };
            vm.TransItem = message.TransactionItem;
            vm.init();

            dialog.DataContext = vm;

            dialog.Closed += (s, e) =>
            {
                message.Callback.Invoke(vm.DialogResult);                
            };

            dialog.ShowDialog();
        }

        public void ShowLookupViewDialog(ShowLookUpDialogViewHandler message)
        {
            // The lookup window gets all its settings through its constructor. On close, the
            // callback gets the window's DialogResult and its SelectedItems.
            var dialog = new Views.Transaction.LookupDialogView(message.DataSource, message.DisplayColumnsTitle, message.DisplayColumns, message.AllowMutipleSelection, message.FormWidth, message.Message);            
            dialog.Owner = Application.Current.MainWindow;
            dialog.Closed += (s, e) =>
            {
                message.Callback.Invoke(dialog.DialogResult, dialog.SelectedItems);
            };

            dialog.ShowDialog();
        }
    }
}
