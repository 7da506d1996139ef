/*
 * Backs the dialog for voiding a quantity of one ordered item. init loads the void reasons and
 * copies the item's quantity, the user edits the quantity and picks a reason, and OK sends a
 * VoidTransactionItem command. DialogResult records OK or Cancel, and RequestClose asks the owner
 * to close the dialog. Quantity validation feeds the HasErrors check that blocks OK.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using SOLRETOR.Framework.WPF.Shell.Infrastructure.Module;
using SOLRETOR.Restaurant.Command.Transaction;
using SOLRETOR.Restaurant.DomainService.Interface;
using SOLRETOR.Restaurant.ReadModel.Entities;
using SOLRETOR.Restaurant.WPF.FrontDesk.Events;
using SOLRETOR.Restaurant.WPF.FrontDesk.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SOLRETOR.Restaurant.DomainService;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Prism.Events;
using SOLRETOR.Restaurant.WPF.FrontDesk.Views;
using SOLRETOR.Restaurant.ReadModel.Entities;
using System.Windows;

namespace SOLRETOR.Restaurant.WPF.FrontDesk.ViewModels
{
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)] // 使用共享模式确保只有一个实例在使用
    public class VoidReasonViewModel : ViewModelBase
    {
        private decimal _quantity; //销品数据

        public ObservableCollection<ItemVoidReason> ItemVoidReasonList { get; set; }

        public ItemVoidReason SelectedVoidReason { get; set; }

        public OrderedTransItemModel TransItem { get; set; }

        public decimal Quantity
        {
            get { return _quantity; }
            set
            {
                // Clears the previous error first so a corrected value removes the message. A
                // value of 0 or less, such as -1, adds an error but is still stored, so the field
                // keeps showing it.
                RemoveError("Quantity");
                if (value <= 0)
                {
                    AddError("Quantity", "数量必须大于0");
                }
                _quantity = value;
                NotifyPropertyChanged("Quantity");
            }
        }

        public bool DialogResult { get; set; }

        public ICommand OKCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public event EventHandler RequestClose;

        [ImportingConstructor]
        public VoidReasonViewModel()
        {
            this.OKCommand = new DelegateCommand<object>(OKClick);
            this.CancelCommand = new DelegateCommand<object>(CancelClick);
            this.ItemVoidReasonList = new ObservableCollection<ItemVoidReason>();
        }

        /// <summary>
        /// Must run after TransItem is set, because it reads TransItem.Quantity. Since the instance
        /// is shared, each call also refreshes the reason list for the new item.
        /// </summary>
        public void init()
        {
            this.GetAllItemVoidReason();
            this.Quantity = TransItem.Quantity;
        }

        /// <summary>
        /// OK
        /// </summary>
        /// <param name="e"></param>
        private void OKClick(object e)
        {
            // Any validation error, such as a Quantity of 0, leaves the dialog open without
            // sending a command.
            if (HasErrors) return;
            DoaminServiceAgencyFactory.UsingFactory((domainService) => {
                // Builds the command from the item's ids and the edited quantity. With no reason
                // selected, VoidReason is sent as an empty string.
                VoidTransactionItem cmd = new VoidTransactionItem()
                {
                    TransactionId = TransItem.TransactionId,
                    ItemId = TransItem.ItemId,
                    VoidReason = SelectedVoidReason == null ? "" : SelectedVoidReason.Reason,
                    Quantity = Quantity
                };
                domainService.ExecuteVoidTransactionItemCmd(cmd);
                // DialogResult is set only after the command call returns. RequestClose is invoked
                // directly, so a handler must be attached before OK or Cancel runs.
                DialogResult = true;
                RequestClose(this, null);
            });
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="e"></param>
        private void CancelClick(object e)
        {
            DialogResult = false;
            RequestClose(this, null);
        }


        /// <summary>
        /// 获得销品原因
        /// </summary>
        private void GetAllItemVoidReason()
        {
            DoaminServiceAgencyFactory.UsingFactory((domainService) =>
            {
                IList<ItemVoidReason> voidReasonList = domainService.GetAllItemVoidReason();
                // Clearing first keeps reasons from piling up when the shared instance is reused.
                ItemVoidReasonList.Clear();
                foreach (var r in voidReasonList)
                {
                    ItemVoidReasonList.Add(r);
                }
            });
        }
    }
}
