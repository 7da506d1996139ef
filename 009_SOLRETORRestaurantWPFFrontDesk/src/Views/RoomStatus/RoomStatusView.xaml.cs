/*
 * Code-behind for the room status screen. It creates its own view model and, on construction,
 * checks whether the user may use this function, disabling the whole view if the check throws. It
 * also keeps keyboard focus on the command box. The view model asks for focus by raising
 * SetFocusEvent with a control name as sender. An empty name, the Loaded event and the Escape key
 * all return focus to the command box.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Windows.Controls;
using Microsoft.Windows.Controls.Primitives;
using System.Windows.Input;
using SOLRETOR.Restaurant.WPF.FrontDesk.ViewModels;
using SOLRETOR.Restaurant.Command;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;

namespace SOLRETOR.Restaurant.WPF.FrontDesk.Views.RoomStatus
{
    [Export("SOLRETOR.Restaurant.WPF.FrontDesk.Views.RoomStatus.RoomStatusView")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class RoomStatusView : UserControl
    {
        RoomStatusViewModel ViewModel;

        public RoomStatusView()
        {
            ViewModel = new RoomStatusViewModel();
            ViewModel.SetFocusEvent += new EventHandler(ViewModel_SetFocus);

            InitializeComponent();

            this.DataContext = ViewModel;

            CheckAuthorized();

            this.Loaded += new RoutedEventHandler(RoomStatusView_Loaded);
            this.KeyDown += new KeyEventHandler(UserControl_KeyDown);
            // Enter runs the typed command (an action key or a room shortcut).
            commandText.PreviewKeyDown += (s, e) => { if (e.Key == Key.Enter) ViewModel.CommandExecuteCommand.Execute(Convert.ToString(commandText.EditValue)); };
        }

        private void CheckAuthorized()
        {
            var domainService = DoaminServiceAgencyFactory.GetDomainServiceAgency();
            // The check reports denial by throwing. In that case the message is shown and the view
            // stays visible but disabled. The service is closed in every case.
            try
            {
                domainService.IsFunctionAuthorized(3);
            }
            catch (Exception ex)
            {
                this.IsEnabled = false;
                System.Windows.MessageBox.Show(ex.Message);
            }
            finally
            {
                DoaminServiceAgencyFactory.CloseService(domainService);
            }
        }

        void RoomStatusView_Loaded(object sender, RoutedEventArgs e)
        {
            SetFocus("");
        }

        void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Escape:
                    e.Handled = true;
                    SetFocus("");
                    break;
                default:
                    break;
            }
        }

        void ViewModel_SetFocus(object sender, EventArgs e)
        {
            SetFocus(sender as string);
        }

        private void SetFocus(string controlName)
        {
            if (controlName != "")
            {
                // The name is looked up under LayoutRoot and must refer to a Control, or the cast
                // throws. An unknown name leaves focus where it is.
                var control = (Control)LayoutRoot.FindName(controlName);

                if (control != null)
                {
                    control.Focus();
                }
            }
            else
            {
                this.commandText.Focus();
            }
        }

        private void dgLookup_AutoGeneratingColumn(object sender, Microsoft.Windows.Controls.DataGridAutoGeneratingColumnEventArgs e)
        {
            if ("ID".Equals(e.Column.Header))
            {
                e.Cancel = true;
            }
        }
    }
}
