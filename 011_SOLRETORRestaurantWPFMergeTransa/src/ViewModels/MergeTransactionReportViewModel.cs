/*
 * Drives the merge-transaction report screen. Commands open and close a search-condition form and
 * pick a preset date range. On OK, the view model fetches merge records for that range from the
 * domain service and renders them as a report document. GenerateReport fills Transactions, copies
 * them into a DataTable named DS, merges that table into a XAML template loaded from the
 * application folder, and publishes the result through ReportDocument. SetDateRange keeps
 * StartDate, EndDate and the Condition text printed on the report in step.
 */
using System;
using Microsoft.Practices.Prism.Regions;
using SOLRETOR.Framework.WPF.Shell.Infrastructure.Module;
using System.ComponentModel.Composition;
using Microsoft.Practices.ServiceLocation;
using SOLRETOR.Restaurant.ReadModel.Entities;
using Microsoft.Practices.Prism.Commands;
using System.Collections.ObjectModel;
using Microsoft.Windows.Controls;
using System.Windows.Documents;
using CodeReason.Reports;
using System.IO;
using System.Windows.Input;
using System.Windows.Xps.Packaging;




namespace SOLRETOR.Restaurant.WPF.MergeTransactionReport.ViewModels
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MergeTransactionReportViewModel : ViewModelBase, Microsoft.Practices.Prism.Regions.INavigationAware
    {

        /// <summary>
        /// Resolved during construction, so the service locator must be set up before this view
        /// model is created.
        /// </summary>
        IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();
        public ICommand SearchConditionCommand { get; private set; }
        public ICommand OKCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand DateSelectCommand { get; private set; }
        /// <summary>
        /// Raises no change notification; it is only read when a report is built.
        /// </summary>
        public string Condition { get; set; }

        private bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                NotifyPropertyChanged("IsBusy");
            }
        }

        private WindowState _searchConditionFormState;
        public WindowState SearchConditionFormState
        {
            get { return _searchConditionFormState; }
            set
            {
                _searchConditionFormState = value;
                NotifyPropertyChanged("SearchConditionFormState");
            }
        }

        private IDocumentPaginatorSource _reportDocument;
        public IDocumentPaginatorSource ReportDocument
        {
            get { return _reportDocument; }
            set
            {
                _reportDocument = value;
                NotifyPropertyChanged("ReportDocument");
            }
        }

        private DateTime _startDate;
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                NotifyPropertyChanged("StartDate");
            }
        }

        private DateTime _endDate;
        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                NotifyPropertyChanged("EndDate");
            }
        }

        /// <summary>
        /// Holds the rows of the last report; GenerateReport clears and refills it on each run.
        /// </summary>
        public ObservableCollection<ReadModel.Entities.MergeTransactionReport> Transactions { get; set; }
 
        public MergeTransactionReportViewModel()
        {

            SearchConditionCommand = new DelegateCommand<object>(this.SearchConditionClick);
            CancelCommand = new DelegateCommand<object>(this.CancelClick); 
            OKCommand = new DelegateCommand<object>(this.OKClick);
            DateSelectCommand = new DelegateCommand<string>(this.DateSelectClick); 
            Transactions = new ObservableCollection<ReadModel.Entities.MergeTransactionReport>();
            // Starting on today's range means Condition is set before any report is built.
            SetDateRange("TD");
            SearchConditionFormState = WindowState.Open;
        }

       
        private void SearchConditionClick(object e)
        {     
            SearchConditionFormState = WindowState.Open;
        }


        private void OKClick(object e)
        {
            // The report is built before the form closes; if GenerateReport throws, for example
            // because the template file is missing, the form stays open.
            GenerateReport();                       
            SearchConditionFormState = WindowState.Closed;
        }
        private void CancelClick(object e)
        {
            SearchConditionFormState = WindowState.Closed;
        }


        /// <summary>
        /// The command parameter is a range code passed straight to SetDateRange.
        /// </summary>
        private void DateSelectClick(string e)
        {
            SetDateRange(e);          
        }

        private void GenerateReport()
        {
            // The delegate runs synchronously inside UsingFactory, so Transactions is filled and
            // the channel closed before the table below is built.
            DoaminServiceAgencyFactory.UsingFactory(domainService => {
                var results = domainService.GetMergeTransactionReport(this.StartDate, this.EndDate);
                Transactions.Clear();
                foreach (var result in results)
                {
                    Transactions.Add(result);
                }
            
            });
           
            ReportData data = new ReportData();
            // Document values are keyed by name for the report template.
            data.ReportDocumentValues.Add("ReportTitle", "并台报表");
            data.ReportDocumentValues.Add("Condition", this.Condition);
            

            System.Data.DataTable dt;
            dt = new System.Data.DataTable("DS");
                    
            dt.Columns.Add("MergedFromRoomTitle", typeof(string));
            dt.Columns.Add("MergedFromTransSerialNumber", typeof(string));
            dt.Columns.Add("MergedToRoomTitle", typeof(string));
            dt.Columns.Add("MergedToTransSerialNumber", typeof(string));
            // No type is given, so the column takes DataColumn's default string type.
            dt.Columns.Add("Datetime"); 
            dt.Columns.Add("UserCode", typeof(string));
            
            

            // Row values follow the column order declared above.
            foreach (var item in Transactions)
            {
                dt.Rows.Add(
                    item.MergedFromRoomTitle, 
                    item.MergedFromTransSerialNumber, 
                    item.MergedToRoomTitle, 
                    item.MergedToTransSerialNumber,
                    item.Datetime, 
                    item.UserCode
                    );
            }

            data.DataTables.Add(dt);

           
             ReportDocument reportDocument = new ReportDocument();
                
                // FileMode.Open throws if the template file is not in the application's base
                // directory.
                using (StreamReader sr = new StreamReader(new FileStream(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SOLRETOR.Restaurant.WPF.MergeTransactionReport.Report.MergeTransaction.xaml"), FileMode.Open, FileAccess.Read)))
                {  
                    reportDocument.XamlData = sr.ReadToEnd();
                    sr.Close();
                }

                // CreateXpsDocument merges the data into the template, and the resulting fixed
                // document sequence is published through ReportDocument, which raises a change
                // notification.
                using (XpsDocument xpsDocument = reportDocument.CreateXpsDocument(data))
                {
                    this.ReportDocument =  xpsDocument.GetFixedDocumentSequence();
                 }
           


            
        }


        /// <summary>
        /// Maps a range code to StartDate and EndDate, both at midnight, then rebuilds Condition.
        /// TD, TW, TM and TY all end at tomorrow's midnight, so today is included. CD leaves both
        /// dates unchanged, and any other code sets EndDate equal to StartDate.
        /// </summary>
        private void SetDateRange(string category)
        {
            if (category == "TD")
            {
                StartDate = DateTime.Now.Date;
                EndDate = DateTime.Now.Date.AddDays(1);
            }
            else if (category == "TW")
            {

                // DayOfWeek counts Sunday as 0, so on a Wednesday (3) the start moves back three
                // days to Sunday.
                StartDate = DateTime.Now.Date.AddDays(0 - (int)DateTime.Now.DayOfWeek);
                EndDate = DateTime.Now.Date.AddDays(1);
            }
            else if (category == "TM")
            {
                // On the 15th, Day - 1 is 14, which gives the 1st of the month.
                StartDate = DateTime.Now.Date.AddDays(0 - (DateTime.Now.Day - 1));
                EndDate = DateTime.Now.Date.AddDays(1);
            }

            else if (category == "TY")
            {
                // On day 40 of the year the start moves back 39 days to January 1.
                StartDate = DateTime.Now.Date.AddDays(0 - (DateTime.Now.DayOfYear - 1));
                EndDate = DateTime.Now.Date.AddDays(1);
            }

            else if (category != "CD")
            {
                EndDate = this.StartDate;
            }

            // Equal dates, such as those set by an unknown code, produce the fixed text in the
            // else branch. Otherwise both dates are formatted with the current culture's default
            // DateTime format.
            if (this.EndDate != this.StartDate)
            {
                this.Condition = "开始时间:" + this.StartDate + " 结束时间:" + this.EndDate;
            }
            else
            {
                this.Condition = "任意时间";
            }
        }

        #region Region Navigation

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false makes Prism create a new view rather than reuse this one on
            // navigation.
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
