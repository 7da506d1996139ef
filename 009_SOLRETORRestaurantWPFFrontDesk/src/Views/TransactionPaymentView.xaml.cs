/*
 * A MEF-exported payment view that gets a new instance per import. It creates its own view model
 * and uses it as DataContext. It listens to two view model events: focus requests and print
 * requests. On load and on Escape, focus goes to the discount plan box. Otherwise focus goes to
 * the control whose name the view model passes as the event sender. Printing writes the document
 * viewer's document as XPS to the default local print queue.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel.Composition;

using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Prism.Regions;

using SOLRETOR.Restaurant.WPF.FrontDesk.ViewModels;
using System;
using System.Printing;
using System.Windows.Xps;

namespace SOLRETOR.Restaurant.WPF.FrontDesk.Views
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export("SOLRETOR.Restaurant.WPF.FrontDesk.Views.TransactionPaymentView")]
    public partial class TransactionPaymentView : UserControl
    {
        #region private properties

        TransactionPaymentViewModel ViewModel;

        #endregion


        #region Ctor

        [ImportingConstructor]
        public TransactionPaymentView(IRegionManager regionManager)
        {
            ViewModel = new TransactionPaymentViewModel();
            // Handlers are attached before the view model becomes the DataContext, so requests
            // raised after binding are not missed.
            ViewModel.SetFocusEvent +=new EventHandler(ViewModel_SetFocus);
            ViewModel.PrintReceipt += new EventHandler(ViewModel_PrintReceipt);

            InitializeComponent();
            this.DataContext = ViewModel;
            this.Loaded += new RoutedEventHandler(TransactionPaymnetView_Loaded);
            this.KeyDown += new System.Windows.Input.KeyEventHandler(UserControl_KeyDown);
            
        }

        #endregion
        
        #region Events


        /// <summary>
        /// The target control's name arrives as the event sender; a sender that is not a string
        /// becomes null.
        /// </summary>
        void ViewModel_SetFocus(object sender, System.EventArgs e)
        {
            SetFocus(sender as string);

        }

        void ViewModel_PrintReceipt(object sender, EventArgs e)
        {
            bAdvancePrintReceipt_ItemClick(null, null);
        }

        #endregion

        #region Private Methods

        private void SetFocus(string controlName)
        {
            // An empty name means the default target, cbeDiscountPlan.
            if (controlName != "")
            {
                // The name is looked up in LayoutRoot's namescope, and the element found is cast
                // to Control.
                Control ctrl = (Control)LayoutRoot.FindName(controlName);
                ctrl.Focus();
            }
            else
            {
                this.cbeDiscountPlan.Focus();
            }

        }

        #endregion

        #region User Event Hanlders

        private void TransactionPaymnetView_Loaded(object sender, RoutedEventArgs e)
        {
            SetFocus("");
        }

        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key handled stops Escape from bubbling further once it has reset
                // focus.
                e.Handled = true;
                SetFocus("");
            }

        }


        /// <summary>
        /// Also called directly from ViewModel_PrintReceipt with null arguments, so its body does
        /// not read them.
        /// </summary>
        private void bAdvancePrintReceipt_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            // The using block disposes the print queue after the write completes.
            using (PrintQueue pq = LocalPrintServer.GetDefaultPrintQueue())
            {
                XpsDocumentWriter xdw = PrintQueue.CreateXpsDocumentWriter(pq);
                // The paginator supplies the pages of whatever document documentViewer currently
                // shows.
                System.Windows.Documents.DocumentPaginator dp = documentViewer.Document.DocumentPaginator;          
                xdw.Write(dp);
            }
        }
        #endregion
    }
}
