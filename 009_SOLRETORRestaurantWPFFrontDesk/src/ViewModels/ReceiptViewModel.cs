/*
 * Shows one transaction's receipt. When navigated to, it reads the transaction id from the
 * navigation parameters, then loads the header fields and the confirmed items through the domain
 * service. Each navigation gets a fresh instance because the export is non-shared,
 * IsNavigationTarget refuses reuse and KeepAlive lets the region drop the view when it is left.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using SOLRETOR.Framework.WPF.Shell.Infrastructure.Module;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using SOLRETOR.Restaurant.ReadModel.Entities;

namespace SOLRETOR.Restaurant.WPF.FrontDesk.ViewModels
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ReceiptViewModel : ViewModelBase, INavigationAware, IRegionMemberLifetime
    {
        #region Fields
        string _serialNumber;
        string _startTime;
        decimal _totalAmount;
        Guid _transactionId;

        #endregion

        #region Public

        public Guid TransactionId
        {
            get { return _transactionId; }
            set { _transactionId = value; NotifyPropertyChanged("TransactionId"); }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; NotifyPropertyChanged("SerialNumber"); }
        }

        public string StartTime
        {
            get { return _startTime; }
            set { _startTime = value; NotifyPropertyChanged("StartTime"); }
        }

        public decimal TotalAmount
        {
            get { return _totalAmount; }
            set { _totalAmount = value; NotifyPropertyChanged("TotalAmount"); }
        }

        /// <summary>
        /// Bound item list, created once in the constructor. Only its contents change, so bindings
        /// keep pointing at the same collection.
        /// </summary>
        public ObservableCollection<TransactionItem> TransactionItems { get; set; }

        #endregion

        private IEventAggregator eventAggregator;
        public ReceiptViewModel()
        {
            eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            this.TransactionItems = new ObservableCollection<TransactionItem>();
        }

        /// <summary>
        /// A missing start time falls back to the current time, and ToLongTimeString keeps only the
        /// time of day. A missing total shows as 0.
        /// </summary>
        public void GetTransactionInfo()
        {
            DoaminServiceAgencyFactory.UsingFactory((domainService) =>
                {
                    var transaction = domainService.GetTransactionById(TransactionId);
                    this.SerialNumber = transaction.SerialNumber;                                        
                    this.StartTime = transaction.StartTime.GetValueOrDefault(DateTime.Now).ToLongTimeString();
                    this.TotalAmount = transaction.TotalAmount.GetValueOrDefault(0);
                });
        }

        /// <summary>
        /// The list is cleared before refilling, so calling this again replaces the items rather
        /// than appending duplicates.
        /// </summary>
        public void GetTransactionItems()
        {
            DoaminServiceAgencyFactory.UsingFactory((domainService) =>
                {
                    var transactionItems = domainService.GetTransactionItemConfirmedByTransId(TransactionId);
                    TransactionItems.Clear();
                    foreach (var transactionItem in transactionItems)
                    {
                        TransactionItems.Add(transactionItem);
                    }
                });
        }

        #region INavigationAware

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// The "transid" parameter must be present and a valid Guid string, since Guid.Parse throws
        /// otherwise. The id is set first because both loads read it.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {            
            this.TransactionId = Guid.Parse(navigationContext.Parameters["transid"]);
            GetTransactionInfo();
            GetTransactionItems();            
        }

        #endregion

        #region IRegionMemberLifetime      

        /// <summary>
        /// Returning false lets the region remove this view once another view is navigated to, so
        /// its data is not kept.
        /// </summary>
        public bool KeepAlive
        {
            get { return false; }
        }

        #endregion
    }
}
