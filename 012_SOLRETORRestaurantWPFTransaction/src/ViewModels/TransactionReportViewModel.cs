/*
 * Backs the transaction report screen. A search condition form holds a serial number and a date
 * range, and OK sends them to the domain service and refills Transactions, which the view shows.
 * Property setters raise change notifications so bindings refresh. Date-range buttons pass a code
 * through DateSelectCommand to SetDateRange, which presets both dates. The navigation callbacks
 * are empty.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Regions;
using SOLRETOR.Framework.WPF.Shell.Infrastructure.Module;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using System.Collections.ObjectModel;
using SOLRETOR.Restaurant.ReadModel.Entities;
using Microsoft.Windows.Controls;
using SOLRETOR.Restaurant.WPF.TransactionReport.Properties;

namespace SOLRETOR.Restaurant.WPF.TransactionReport.ViewModels
{
     [PartCreationPolicy(CreationPolicy.NonShared)]
     [Export]
     public class TransactionReportViewModel : ViewModelBase, INavigationAware
     {
          /// <summary>
          /// Resolved from the global service locator when the instance is created, so the locator
          /// must already be set up.
          /// </summary>
          private IRegionManager regionManager = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<IRegionManager>();
          public ICommand SearchConditionCommand { get; private set; }
          public ICommand OKCommand { get; private set; }
          public ICommand CancelCommand { get; private set; }
          public ICommand DateSelectCommand { get; private set; }          

          private bool _isBusy;

          public bool IsBusy
          {
               get
               {
                    return _isBusy;
               }
               set
               {
                    _isBusy = value;
                    this.NotifyPropertyChanged("IsBusy");
               }
          }

          private Microsoft.Windows.Controls.WindowState _searchConditionFormState;

          public Microsoft.Windows.Controls.WindowState SearchConditionFormState
          {
               get
               {
                    return _searchConditionFormState;
               }
               set
               {
                    _searchConditionFormState = value;
                    this.NotifyPropertyChanged("SearchConditionFormState");
               }
          }        

          private string _transSerialNumber;

          public string TransSerialNumber
          {
               get
               {
                    return _transSerialNumber;
               }
               set
               {
                    _transSerialNumber = value;
                    this.NotifyPropertyChanged("TransSerialNumber");
               }


          }

          private DateTime _startDate;

          public DateTime StartDate
          {
               get
               {
                    return _startDate;
               }
               set
               {
                    _startDate = value;
                    this.NotifyPropertyChanged("StartDate");
               }

          }

          private DateTime _endDate;

          public DateTime EndDate
          {
               get
               {
                    return _endDate;
               }
               set
               {
                    _endDate = value;
                    this.NotifyPropertyChanged("EndDate");
               }

          }


          /// <summary>
          /// OKClick updates this collection in place, so the bound view sees each change.
          /// Replacing it through the setter would raise no notification.
          /// </summary>
          public ObservableCollection<Transaction> Transactions { get; set; }

          public TransactionReportViewModel()
          {
               SearchConditionCommand = new DelegateCommand<object>(SearchConditionClick);
               CancelCommand = new DelegateCommand<object>(CancelClick);
               OKCommand = new DelegateCommand<object>(OKClick);
               DateSelectCommand = new DelegateCommand<string>(DateSelectClick);
               Transactions = new ObservableCollection<Transaction>();              
               // A new screen starts with today's range and the search form open.
               SetDateRange("TD");
               SearchConditionFormState = WindowState.Open;
          }

          private void SearchConditionClick(object e)
          {
               SearchConditionFormState = WindowState.Open;
          }

          private void OKClick(object e)
          {

               DoaminServiceAgencyFactory.UsingFactory(domainService =>
               {
                    // Runs inside UsingFactory, so the channel is closed afterwards. If the call
                    // throws, the exception escapes OKClick before the list is cleared and before
                    // the form closes.
                    var result = domainService.GetTransactionsByTransSerialNumOrDateRange(TransSerialNumber, StartDate, EndDate);
                    // The list is cleared only after a result has arrived, so a failed query
                    // leaves the old rows on screen.
                    Transactions.Clear();

                    foreach (var transaction in result)
                    {
                         Transactions.Add(transaction);
                    }
               });

               // The form closes only after a successful query.
               SearchConditionFormState = WindowState.Closed;
          }
          private void CancelClick(object e)
          {
               SearchConditionFormState = WindowState.Closed;
          }

          private void DateSelectClick(string e)
          {
               SetDateRange(e);
          }

          /// <summary>
          /// Every named preset ends at midnight at the start of tomorrow, so all of today is
          /// included.
          /// </summary>
          private void SetDateRange(string dateRangeType)
          {
               if (dateRangeType == "TD")
               {
                    this.StartDate = System.DateTime.Now.Date;
                    this.EndDate = System.DateTime.Now.Date.AddDays(1);
               }
               else if (dateRangeType == "TW")
               {
                    // Weeks start on Sunday. For example, on a Wednesday DayOfWeek is 3, so
                    // StartDate is three days back, which is Sunday.
                    this.StartDate = System.DateTime.Now.Date.AddDays(((-1) * (int)System.DateTime.Now.DayOfWeek));
                    this.EndDate = System.DateTime.Now.Date.AddDays(1);
               }
               else if (dateRangeType == "TM")
               {
                    // On the 15th this subtracts 14 days, which gives the 1st of the month.
                    this.StartDate = System.DateTime.Now.Date.AddDays((-1) * (System.DateTime.Now.Day - 1));
                    this.EndDate = System.DateTime.Now.Date.AddDays(1);
               }
               else if (dateRangeType == "TY")
               {
                    // On February 1 (DayOfYear 32) this subtracts 31 days, which gives January 1.
                    this.StartDate = System.DateTime.Now.Date.AddDays((-1) * (System.DateTime.Now.DayOfYear - 1));
                    this.EndDate = System.DateTime.Now.Date.AddDays(1);
               }
               else if (dateRangeType == "CD")
               {
               }
               else
               {
                    // Any unknown code, including null, collapses the range to a single point at
                    // StartDate. The CD code leaves both dates as the user set them.
                    this.EndDate = this.StartDate;
               }
          }

          #region INavigationAware Members

          /// <summary>
          /// Returning false makes Prism create a new view rather than reuse this instance on
          /// navigation.
          /// </summary>
          public bool IsNavigationTarget(NavigationContext navigationContext)
          {
               return false;
          }

          public void OnNavigatedFrom(NavigationContext navigationContext)
          {
          
          }

          public void OnNavigatedTo(NavigationContext navigationContext)
          {
               
          }

          #endregion
     }
}
