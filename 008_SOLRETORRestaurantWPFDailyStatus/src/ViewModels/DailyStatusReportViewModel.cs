/*
 * Drives the daily status report screen: it holds the date range and a condition text, opens and
 * closes the search-condition form, and turns a service query into a fixed document. Commands
 * bound from the view route to private handlers. DateSelectCommand passes a range code to
 * SetDateRange, and OKCommand runs GenerateReport before closing the form, so a failing report
 * leaves the form open. GenerateReport fetches the report entity through
 * DoaminServiceAgencyFactory.UsingFactory. It copies the entity's per-state totals into named
 * report values and its category rows into a DataTable, merges both into a XAML template read from
 * disk, and publishes the result through ReportDocument.
 */
using System;
using System.ComponentModel.Composition;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Input;
using Microsoft.Windows.Controls;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using SOLRETOR.Restaurant.DomainService.Interface;
using SOLRETOR.Restaurant.ReadModel.Entities;
using SOLRETOR.Shell.ViewModels;
using CodeReason.Reports;

namespace SOLRETOR.Restaurant.WPF.DailyStatusReport.ViewModels
{
    /// <summary>
    /// ViewModel  ????????????????????????
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class DailyStatusReportViewModel : SOLRETOR.Framework.WPF.Shell.Infrastructure.Module.ViewModelBase, INavigationAware
    {
        #region  ??????

        /// <summary>
        /// ????????????????????
        /// </summary>
        IRegionManager regionManager = ServiceLocator.Current.GetInstance<IRegionManager>();

        /// <summary>
        /// ?????? s???
        /// </summary>

        bool _isBusy = false;
        /// <summary>
        /// Backs SearchConditionFormState. The constructor starts it at Open, and the OK and Cancel
        /// handlers set it to Closed.
        /// </summary>
        WindowState _searchConditionFormState;
        /// <summary>
        /// Backs ReportDocument and stays null until GenerateReport first completes.
        /// </summary>
        IDocumentPaginatorSource _reportDocument;

        /// <summary>
        /// ??????
        /// </summary>

        DateTime _startDate;

        /// <summary>
        /// ????????
        /// </summary>
        DateTime _endDate;

        #endregion

        #region ????

        /// <summary>
        /// ??????????
        /// </summary>
        public ICommand SearchConditionCommand { get; private set; }

        /// <summary>
        /// ??????????
        /// </summary>
        public ICommand OKCommand { get; private set; }

        /// <summary>
        /// ??????????
        /// </summary>
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// ??????????
        /// </summary>
        public ICommand DateSelectCommand { get; private set; }

        /// <summary>
        /// ????????
        /// </summary>
        public string Condition { get; set; }

        /// <summary>
        /// ?????? Busy
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                // Like the other property setters, this one raises change notification every time,
                // even when the value is unchanged.
                NotifyPropertyChanged("IsBusy");
            }
        }

        /// <summary>
        /// ???????????????
        /// </summary>
        public WindowState SearchConditionFormState
        {
            get { return _searchConditionFormState; }
            set
            {
                _searchConditionFormState = value;
                NotifyPropertyChanged("SearchConditionFormState");
            }
        }

        /// <summary>
        /// ?????????????
        /// </summary>
        public IDocumentPaginatorSource ReportDocument
        {
            get
            {
                return _reportDocument;
            }
            set
            {
                _reportDocument = value;
                NotifyPropertyChanged("ReportDocument");
            }
        }

        /// <summary>
        /// ???????
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                NotifyPropertyChanged("StartDate");
            }
        }

        /// <summary>
        /// ???????
        /// </summary>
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
        /// ?????????
        /// </summary>

        public SOLRETOR.Restaurant.ReadModel.Entities.DailyStatusReport ReportDataEntries { get; set; }

        #endregion

        /// <summary>
        /// ????????
        /// </summary>
        public DailyStatusReportViewModel()
        {
            // No can-execute predicate is given, so Prism's DelegateCommand treats every command
            // as always executable.
            SearchConditionCommand = new DelegateCommand<object>(SearchConditionClick);
            CancelCommand = new DelegateCommand<object>(CancelClick);
            OKCommand = new DelegateCommand<object>(OKClick);
            DateSelectCommand = new DelegateCommand<string>(DateSelectClick);
            // An empty entity keeps ReportDataEntries non-null until the first query replaces it.
            ReportDataEntries = new SOLRETOR.Restaurant.ReadModel.Entities.DailyStatusReport();

            // Starts on today's range, which also fills Condition before the form is first shown.
            SetDateRange("TD");
            SearchConditionFormState = WindowState.Open;
        }

        /// <summary>
        /// ?????????????????????
        /// </summary>
        private void SearchConditionClick(object e)
        {
            //??????????
            SearchConditionFormState = WindowState.Open;
        }

        /// <summary>
        /// ???????????????????????????
        /// </summary>
        private void OKClick(object e)
        {
            //??????????? 
            GenerateReport();
            //??????????
            SearchConditionFormState = WindowState.Closed;
        }

        /// <summary>
        /// ??????????????????????
        /// </summary>
        private void CancelClick(object e)
        {
            //?????????????????????????
            SearchConditionFormState = WindowState.Closed;
        }

        /// <summary>
        /// ??????????
        /// </summary>
        private void DateSelectClick(string e)
        {
            // The string is the command parameter from the view. Codes other than TD, TW, TM, TY
            // and CD collapse the range in SetDateRange.
            SetDateRange(e);
        }

        /// <summary>
        /// ????????????
        /// </summary>
        private void GenerateReport()
        {
            // The service call runs inside UsingFactory, so the channel is closed even if the call
            // throws. In that case the exception leaves GenerateReport before any report value is
            // built, and ReportDataEntries keeps its previous value.
            DoaminServiceAgencyFactory.UsingFactory(domainService =>
            {
                //??????????
                ReportDataEntries = domainService.GetDailyStatusReport(this.StartDate, this.EndDate);
            });

            // ReportData collects named single values and data tables. The template loaded below
            // looks both up by name, so these keys and the table and column names have to match
            // the names used in that template.
            ReportData reportData = new ReportData();

            //ReportDocumentValues??????TexBox??Binding???
            //?????????>>>>>>>>
            reportData.ReportDocumentValues.Add("ReportTitle", "营业日报");
            // Only SetDateRange recomputes Condition. Setting StartDate or EndDate directly leaves
            // this text unchanged.
            reportData.ReportDocumentValues.Add("Condition", this.Condition);

            //???????
            DailyStatusTransaction transactionStatus = this.ReportDataEntries.TransactionStatus.Where(g => g.State == 1).FirstOrDefault();
            // FirstOrDefault takes the first entry with State 1 and ignores any further ones. When
            // no such entry exists, every key for that state is still added with 0, so the
            // template always finds all of its keys.
            if (transactionStatus != null)
            {
                reportData.ReportDocumentValues.Add("1_TotalCount", transactionStatus.TotalCount);
                reportData.ReportDocumentValues.Add("1_TotalCustomerCount", transactionStatus.TotalCustomerCount);
                // The consumption figure is the sum of two fields: for example, item 800 plus room
                // 200 gives 1000.
                reportData.ReportDocumentValues.Add("1_TotalConsumptionAmount", transactionStatus.TotalItemConsumptionAmount + transactionStatus.TotalRoomConsumptionAmount);
                reportData.ReportDocumentValues.Add("1_CashAmount", transactionStatus.CashAmount);
                reportData.ReportDocumentValues.Add("1_TotalGiftAmount", transactionStatus.TotalGiftAmount);
                reportData.ReportDocumentValues.Add("1_CouponsAmount", transactionStatus.CouponsAmount);
                reportData.ReportDocumentValues.Add("1_TotalDiscountAmount", transactionStatus.TotalDiscountAmount);
                reportData.ReportDocumentValues.Add("1_ConcessionAmount", transactionStatus.ConcessionAmount);
                reportData.ReportDocumentValues.Add("1_TotalAmount", transactionStatus.TotalAmount);
                reportData.ReportDocumentValues.Add("1_TotalPaiedAmount", transactionStatus.TotalPaiedAmount);
            }
            else
            {
                reportData.ReportDocumentValues.Add("1_TotalCount", 0);
                reportData.ReportDocumentValues.Add("1_TotalCustomerCount", 0);
                reportData.ReportDocumentValues.Add("1_TotalConsumptionAmount", 0);
                reportData.ReportDocumentValues.Add("1_CashAmount", 0);
                reportData.ReportDocumentValues.Add("1_TotalGiftAmount", 0);
                reportData.ReportDocumentValues.Add("1_CouponsAmount", 0);
                reportData.ReportDocumentValues.Add("1_TotalDiscountAmount", 0);
                reportData.ReportDocumentValues.Add("1_ConcessionAmount", 0);
                reportData.ReportDocumentValues.Add("1_TotalAmount", 0);
                reportData.ReportDocumentValues.Add("1_TotalPaiedAmount", 0);
            }

            //???????
            transactionStatus = this.ReportDataEntries.TransactionStatus.Where(g => g.State == 0).FirstOrDefault();
            if (transactionStatus != null)
            {
                // States 0, 2, 3 and 5 each supply only a count and a total amount, keyed with the
                // state number as a prefix, such as 2_TotalCount, with the same zero fallback.
                reportData.ReportDocumentValues.Add("0_TotalCount", transactionStatus.TotalCount);
                reportData.ReportDocumentValues.Add("0_TotalAmount", transactionStatus.TotalAmount);
            }
            else
            {
                reportData.ReportDocumentValues.Add("0_TotalCount", 0);
                reportData.ReportDocumentValues.Add("0_TotalAmount", 0);
            }

            //???????
            transactionStatus = this.ReportDataEntries.TransactionStatus.Where(g => g.State == 2).FirstOrDefault();
            if (transactionStatus != null)
            {
                reportData.ReportDocumentValues.Add("2_TotalCount", transactionStatus.TotalCount);
                reportData.ReportDocumentValues.Add("2_TotalAmount", transactionStatus.TotalAmount);
            }
            else
            {
                reportData.ReportDocumentValues.Add("2_TotalCount", 0);
                reportData.ReportDocumentValues.Add("2_TotalAmount", 0);
            }

            //?????
            transactionStatus = this.ReportDataEntries.TransactionStatus.Where(g => g.State == 3).FirstOrDefault();
            if (transactionStatus != null)
            {
                reportData.ReportDocumentValues.Add("3_TotalCount", transactionStatus.TotalCount);
                reportData.ReportDocumentValues.Add("3_TotalAmount", transactionStatus.TotalAmount);
            }
            else
            {
                reportData.ReportDocumentValues.Add("3_TotalCount", 0);
                reportData.ReportDocumentValues.Add("3_TotalAmount", 0);
            }

            //???????
            transactionStatus = this.ReportDataEntries.TransactionStatus.Where(g => g.State == 5).FirstOrDefault();
            if (transactionStatus != null)
            {
                reportData.ReportDocumentValues.Add("5_TotalCount", transactionStatus.TotalCount);
                reportData.ReportDocumentValues.Add("5_TotalAmount", transactionStatus.TotalAmount);
            }
            else
            {
                reportData.ReportDocumentValues.Add("5_TotalCount", 0);
                reportData.ReportDocumentValues.Add("5_TotalAmount", 0);
            }
            //<<<<<<???????????????

            //?????????????
            //?????????>>>>>>>>
            DataTable dataTable = new DataTable("DS");
            // All three columns are typed String, so the category values reach the template as
            // text rather than numbers.
            dataTable.Columns.Add("ItemCateLogTitle", typeof(String));
            dataTable.Columns.Add("ConsumptionAmount", typeof(String));
            dataTable.Columns.Add("Amount", typeof(String));

            // Adds one row per category entry, in the order the service returned them. An empty
            // collection yields a table that has columns but no rows.
            foreach (DailyStatusItemCategroy entry in this.ReportDataEntries.ItemCategroyStatus)
            {
                dataTable.Rows.Add(new object[] { entry.ItemCateLogTitle, entry.ConsumptionAmount, entry.Amount });
            }
            reportData.DataTables.Add(dataTable);

            ReportDocument reportDocument = new ReportDocument();

            // The template is read from the application base directory under a fixed file name.
            // FileMode.Open throws if the file is missing, and by then the service has already
            // been queried.
            using (StreamReader sr = new StreamReader(new FileStream(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SOLRETOR.Restaurant.WPF.DailyStatusReport.Report.DailyStatus.xaml"), FileMode.Open, FileAccess.Read)))
            {
                reportDocument.XamlData = sr.ReadToEnd();
                sr.Close();

                //????????????????????????
                using (System.Windows.Xps.Packaging.XpsDocument packagedOutputDocument = reportDocument.CreateXpsDocument(reportData))
                {
                    // The fixed document sequence is taken while the XpsDocument is still open,
                    // and the package is disposed when the using block ends.
                    this.ReportDocument = packagedOutputDocument.GetFixedDocumentSequence();
                }
            }
        }

        /// <summary>
        /// ?????????????
        /// </summary>
        private void SetDateRange(string DateRangeType)
        {
            //?
            if (DateRangeType == "TD")
            {
                // Today: the range runs from midnight today to midnight tomorrow. On the 10th, for
                // example, StartDate is the 10th at 00:00 and EndDate is the 11th at 00:00. Every
                // preset below uses the same end.
                this.StartDate = DateTime.Now.Date;
                this.EndDate = DateTime.Now.Date.AddDays(1);

            }
            //??
            else if (DateRangeType == "TW")
            {
                // DayOfWeek counts from Sunday as 0, so the week starts on Sunday. On a Wednesday
                // (3) StartDate moves back three days, and on a Sunday it stays on today.
                this.StartDate = DateTime.Now.Date.AddDays(-1 * (int)DateTime.Now.DayOfWeek);
                this.EndDate = DateTime.Now.Date.AddDays(1);
            }
            //??
            else if (DateRangeType == "TM")
            {
                // Subtracting Day minus one lands on the first of the month: the 15th, for
                // example, goes back 14 days.
                this.StartDate = DateTime.Now.Date.AddDays(-1 * (DateTime.Now.Day - 1));
                this.EndDate = DateTime.Now.Date.AddDays(1);
            }
            //??
            else if (DateRangeType == "TY")
            {
                // Subtracting DayOfYear minus one lands on January 1: day 40, for example, goes
                // back 39 days.
                this.StartDate = DateTime.Now.Date.AddDays(-1 * (DateTime.Now.DayOfYear - 1));
                this.EndDate = DateTime.Now.Date.AddDays(1);
            }
            else if (DateRangeType != "CD")
            {
                //????????????0???
                EndDate = StartDate;
            }

            // CD keeps whatever StartDate and EndDate already hold. Any unrecognized code has just
            // set EndDate equal to StartDate. Equal dates from either path select the fallback
            // text below.
            if (EndDate != StartDate)
            {
                // The dates are concatenated with DateTime's default ToString, so their format
                // follows the current culture.
                this.Condition = "开始时间:" + StartDate + " 结束时间:" + EndDate;
            }
            else
            {
                // This fixed text appears whenever the two dates are equal. StartDate and EndDate
                // are still sent to the service as they are.
                this.Condition = "任意时间";
            }

        }

        #region ??? INavigationAware ????

        /// <summary>
        /// Called to determine if this instance can handle the navigation request.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        /// <returns>
        ///     <see langword="true"/> if this instance accepts the navigation request; otherwise, <see langword="false"/>.
        /// </returns>
        /// <remarks>
        /// Even if this view model implements <see cref="INavigationAware"/> and this method returns true, views might be reused depending on the host opening them.
        /// </remarks>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false makes Prism navigation create a new view instead of reusing an
            // existing one. The two navigation callbacks below do nothing.
            return false;
        }

        /// <summary>
        /// Called when the implementer is being navigated away from.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Called when the implementer has been navigated to.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        #endregion
    }
}
