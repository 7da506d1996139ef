using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using CodeReason.Reports;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using SOLRETOR.Framework.WPF.Shell.Infrastructure;
using SOLRETOR.Framework.WPF.Shell.Infrastructure.Module;
using SOLRETOR.Restaurant.Command.Transaction;
using SOLRETOR.Restaurant.ReadModel.Entities;

namespace SOLRETOR.Restaurant.WPF.FrontDesk.ViewModels
{
    /// <summary>
    /// The payment screen ("transid", "backurl"): the bill as a receipt, a discount plan (a rate on
    /// the item consumption), cash, coupons and concession. OK pays and prints the receipt, No Pay
    /// waives the amount due as concession, Hold puts the bill on account; each then returns to the
    /// room board. Back returns to backurl unpaid.
    /// </summary>
    public class TransactionPaymentViewModel : ViewModelBase, INavigationAware
    {
        private decimal _cashAmount;
        private decimal _couponsAmount;
        private decimal _concessionAmount;
        private KeyValuePair<decimal, string> _discountPlan;
        private IDocumentPaginatorSource _receiptDocument;
        private Transaction transaction;
        private List<TransactionItem> transactionItems;
        private IEventAggregator eventAggregator;

        /// <summary>
        /// The control to focus travels as the sender; "" is the discount plan.
        /// </summary>
        public event EventHandler SetFocusEvent;

        public event EventHandler PrintReceipt;

        public ICommand OKCommand { get; private set; }
        public ICommand NoPayCommand { get; private set; }
        public ICommand HoldTransactionCommand { get; private set; }
        public ICommand BackCommand { get; private set; }

        public Guid TransactionId { get; set; }
        private string BackUrl { get; set; }

        public ObservableCollection<KeyValuePair<decimal, string>> DiscountPlans { get; set; }

        public KeyValuePair<decimal, string> DiscountPlan
        {
            get { return _discountPlan; }
            set { _discountPlan = value; NotifyPropertyChanged("DiscountPlan"); Calculate(); }
        }

        public decimal CashAmount
        {
            get { return _cashAmount; }
            set { _cashAmount = value; NotifyPropertyChanged("CashAmount"); Calculate(); }
        }

        public decimal CouponsAmount
        {
            get { return _couponsAmount; }
            set { _couponsAmount = value; NotifyPropertyChanged("CouponsAmount"); Calculate(); }
        }

        public decimal ConcessionAmount
        {
            get { return _concessionAmount; }
            set { _concessionAmount = value; NotifyPropertyChanged("ConcessionAmount"); Calculate(); }
        }

        public decimal TotalAmount { get; private set; }
        public decimal DiscountAmount { get; private set; }
        public decimal AmountDue { get; private set; }
        public decimal Change { get; private set; }

        public IDocumentPaginatorSource ReceiptDocument
        {
            get { return _receiptDocument; }
            set { _receiptDocument = value; NotifyPropertyChanged("ReceiptDocument"); }
        }

        public TransactionPaymentViewModel()
        {
            eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            OKCommand = new DelegateCommand<object>(OKClick);
            NoPayCommand = new DelegateCommand<object>(NoPayClick);
            HoldTransactionCommand = new DelegateCommand<object>(HoldTransactionClick);
            BackCommand = new DelegateCommand<object>(e => Navigate(BackUrl));
            DiscountPlans = new ObservableCollection<KeyValuePair<decimal, string>>
            {
                new KeyValuePair<decimal, string>(1m, "不打折"),
                new KeyValuePair<decimal, string>(0.95m, "九五折"),
                new KeyValuePair<decimal, string>(0.9m, "九折"),
                new KeyValuePair<decimal, string>(0.85m, "八五折"),
                new KeyValuePair<decimal, string>(0.8m, "八折"),
            };
        }

        /// <summary>
        /// Total = item + room consumption; discount = item consumption x (1 - rate); due = total -
        /// discount - concession; change = cash + coupons - due.
        /// </summary>
        private void Calculate()
        {
            // Until GetReceipt has loaded the bill, the setters only store their values, and every
            // total stays 0.
            if (transaction == null)
            {
                return;
            }
            TotalAmount = transaction.TotalItemConsumptionAmount.GetValueOrDefault() + transaction.TotalRoomConsumptionAmount.GetValueOrDefault();
            // Only item consumption is discounted; room consumption is always charged in full.
            // Example: items 123.45, room 100, rate 0.95 gives 123.45 x 0.05 = 6.1725, rounded to
            // 6.17, so due is 223.45 - 6.17 = 217.28.
            DiscountAmount = Math.Round(transaction.TotalItemConsumptionAmount.GetValueOrDefault() * (1 - DiscountPlan.Key), 2);
            AmountDue = TotalAmount - DiscountAmount - ConcessionAmount;
            // A negative change means underpayment. OK refuses it, and after GetReceipt it starts
            // at 0.
            Change = CashAmount + CouponsAmount - AmountDue;
            NotifyPropertyChanged("TotalAmount");
            NotifyPropertyChanged("DiscountAmount");
            NotifyPropertyChanged("AmountDue");
            NotifyPropertyChanged("Change");
        }

        private void OKClick(object e)
        {
            // Example: due 217.28 and cash 300 give change 82.72 and cash kept 217.28. If coupons
            // 250 exceed due 217.28, the change of 32.72 exceeds the cash of 0, so the cash kept
            // is clamped to 0.
            if (Change < 0)
            {
                MessageBox.Show("实收金额不足");
                // The event is raised without a null check, so the view must subscribe before OK
                // can run.
                SetFocusEvent("teCashAmount", null);
                return;
            }
            // The change is given from the cash, so the cash kept is what was received less it.
            Pay(Math.Max(0, CashAmount - Change), CouponsAmount);
        }

        private void NoPayClick(object e)
        {
            if (MessageBox.Show("是否确认免单？", "免单", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                return;
            }
            // Cash and coupons are zeroed first; the concession then absorbs the whole amount due.
            // Example: due 217.28 gives concession 217.28, due 0 and change 0.
            CashAmount = 0;
            CouponsAmount = 0;
            // AmountDue is read before the setter recalculates, so it is the amount owed before
            // the waiver.
            ConcessionAmount += AmountDue;
            Pay(0, 0);
        }

        private void Pay(decimal cashAmount, decimal couponsAmount)
        {
            DoaminServiceAgencyFactory.UsingFactory(domainService =>
            {
                domainService.ExecutePaymentCmd(new Payment
                {
                    TransactionId = TransactionId,
                    CashAmount = cashAmount,
                    CouponsAmount = couponsAmount,
                    ConcessionAmount = ConcessionAmount,
                    TotalDiscountAmount = DiscountAmount
                });
            });
            // The receipt shows what was paid and given back before it is printed.
            BuildReceipt();
            // Like SetFocusEvent, this is raised without a null check, so a subscriber is
            // required.
            PrintReceipt(this, null);
            Navigate("SOLRETOR.Restaurant.WPF.FrontDesk.Views.RoomStatus.RoomStatusView");
        }

        private void HoldTransactionClick(object e)
        {
            if (MessageBox.Show("是否确认挂账？", "挂账", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                return;
            }
            DoaminServiceAgencyFactory.UsingFactory(domainService =>
            {
                domainService.ExecuteHoldTransactionCmd(new HoldTransaction { TransactionId = TransactionId });
            });
            Navigate("SOLRETOR.Restaurant.WPF.FrontDesk.Views.RoomStatus.RoomStatusView");
        }

        private void Navigate(string view)
        {
            var query = new UriQuery();
            // transid is appended to every target, including BackUrl and the room board.
            query.Add("transid", TransactionId.ToString());
            eventAggregator.GetEvent<RequestNavigateEvent>().Publish(new RequestNavigateEventContext(
                SOLRETORRegionType.MainRegion, ModuleInfo.ModuleId, new Uri(view + query.ToString(), UriKind.Relative)));
        }

        private void GetReceipt()
        {
            DoaminServiceAgencyFactory.UsingFactory(domainService =>
            {
                Receipt receipt = domainService.GetReceipt(TransactionId);
                transaction = receipt.Transaction;
                transactionItems = receipt.TransactionItems.ToList();
            });
            // The bill is loaded before these setters, so their recalculations are not skipped.
            // Cash is set last to the amount due, so change starts at 0 and OK with no edits pays
            // exactly what is due.
            DiscountPlan = DiscountPlans.First();
            ConcessionAmount = 0;
            CouponsAmount = 0;
            CashAmount = AmountDue;
        }

        /// <summary>
        /// Fills the receipt template SOLRETOR.Restaurant.WPF.FrontDesk.Report.Receipt.xaml from the
        /// application's base directory: its values and the table DS of the bill lines.
        /// </summary>
        private void BuildReceipt()
        {
            ReportData reportData = new ReportData();
            reportData.ReportDocumentValues.Add("SerialNumber", transaction.SerialNumber);
            // A bill without a start time prints the current time.
            reportData.ReportDocumentValues.Add("StartTime", transaction.StartTime.GetValueOrDefault(DateTime.Now));
            reportData.ReportDocumentValues.Add("UserCode", transaction.UserCode);
            reportData.ReportDocumentValues.Add("TotalAmount", TotalAmount);
            reportData.ReportDocumentValues.Add("DiscountAmount", DiscountAmount);
            reportData.ReportDocumentValues.Add("ConcessionAmount", ConcessionAmount);
            reportData.ReportDocumentValues.Add("AmountDue", AmountDue);
            reportData.ReportDocumentValues.Add("CashAmount", CashAmount);
            reportData.ReportDocumentValues.Add("CouponsAmount", CouponsAmount);
            reportData.ReportDocumentValues.Add("Change", Change);

            DataTable dataTable = new DataTable("DS");
            dataTable.Columns.Add("ItemTitle", typeof(string));
            dataTable.Columns.Add("Quantity", typeof(string));
            dataTable.Columns.Add("Price", typeof(string));
            dataTable.Columns.Add("Amount", typeof(string));
            foreach (var item in transactionItems)
            {
                dataTable.Rows.Add(item.ItemTitle, item.Quantity, item.Price, item.Amount);
            }
            reportData.DataTables.Add(dataTable);

            ReportDocument reportDocument = new ReportDocument();
            // The template is read on every build; if it is missing, ReadAllText throws and no
            // receipt is shown.
            reportDocument.XamlData = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SOLRETOR.Restaurant.WPF.FrontDesk.Report.Receipt.xaml"));
            ReceiptDocument = reportDocument.CreateXpsDocument(reportData).GetFixedDocumentSequence();
        }

        #region INavigationAware

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false means no existing view is reused, so no state carries over from a
            // previous bill.
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // This throws if transid is absent or is not a Guid.
            TransactionId = Guid.Parse(navigationContext.Parameters["transid"]);
            BackUrl = navigationContext.Parameters["backurl"];
            GetReceipt();
            // Built after GetReceipt, so the preview already shows the preset cash and zero
            // change.
            BuildReceipt();
        }

        #endregion
    }
}
