/*
 * WPF user control for the daily status report. MEF exports it under the same contract string as
 * ViewNames.DailyStatusReportView and creates a new instance for every import. Its constructor
 * builds the visual tree, asks the remote domain service whether function 13 is authorized, and
 * then binds a directly constructed DailyStatusReportViewModel as the DataContext. A failed check
 * does not stop construction: the control is disabled and the error message is shown, but the view
 * model is still attached.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using SOLRETOR.Restaurant.WPF.DailyStatusReport.ViewModels;
using Microsoft.Practices.Prism.Regions;
using SOLRETOR.Shell.ViewModels;
using SOLRETOR.Restaurant.DomainService.Interface;
using SOLRETOR.Framework.WPF.Shell.Infrastructure.Constants;
using SOLRETOR.Framework.WPF.Shell.Infrastructure.Helper;
using System.Windows.Controls.Primitives;

namespace SOLRETOR.Restaurant.WPF.DailyStatusReport
{
    /// <summary>
    /// ??????????
    /// </summary>
    [Export("SOLRETOR.Restaurant.WPF.DailyStatusReport.DailyStatusReportView")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class DailyStatusReportView : UserControl
    {
        public DailyStatusReportView()
        {

            InitializeComponent();

            //DEV013:????????<3>??????????????????
            CheckAuthorized();

            //???????????
            this.ViewModel = new DailyStatusReportViewModel();
        }

        /// <summary>
        /// ????????????
        /// </summary>
        private void CheckAuthorized()
        {
            IRSTRestaurantDomainService service = DoaminServiceAgencyFactory.GetDomainServiceAgency();

            // Authorization depends only on whether the call throws, since its return value is
            // ignored. The channel is created before the try so that the finally block can always
            // release it, even when the check fails.
            try
            {
                //DEV013:????????????????13
                service.IsFunctionAuthorized(13);
            }
            catch (Exception ex)
            {
                //????????
                this.IsEnabled = false;
                MessageBox.Show(ex.Message);
            }
            finally
            {
                //??????
                DoaminServiceAgencyFactory.CloseService(service);
            }
        }

        
        public DailyStatusReportViewModel ViewModel
        {
            // Write-only: the setter only replaces DataContext, so the XAML bindings resolve
            // against the assigned view model.
            set
            {
                this.DataContext = value;
            }
        }
    }
}
