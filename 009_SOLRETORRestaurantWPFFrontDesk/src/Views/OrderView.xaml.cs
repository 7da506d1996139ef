/*
 * Code-behind for an order-entry view that creates its own OrderViewModel, passes control events
 * to its commands and manages keyboard focus. The view model raises SetFocusEvent with a control's
 * name as the sender to move focus to that control. An empty name, the Loaded event and the Escape
 * key all return focus to commandText with its text selected. Quantity and Price select their
 * contents on focus, so typing replaces the old value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel.Composition;
using SOLRETOR.Restaurant.WPF.FrontDesk.ViewModels;
using Key = System.Windows.Input.Key;
using UserControl = System.Windows.Controls.UserControl;
using ComboBox = System.Windows.Controls.ComboBox;
using TextBox = System.Windows.Controls.TextBox;
namespace SOLRETOR.Restaurant.WPF.FrontDesk.Views
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export("SOLRETOR.Restaurant.WPF.FrontDesk.Views.OrderView")]
    public partial class OrderView : UserControl
    {
        /// <summary>
        /// Created here rather than imported, so each view instance has its own view model.
        /// </summary>
        OrderViewModel ViewModel;

        

        public OrderView()
        {
            ViewModel = new OrderViewModel();
            ViewModel.SetFocusEvent += new EventHandler(ViewModel_SetFocus);
            
            InitializeComponent();

            this.DataContext = ViewModel;
            this.Loaded += new RoutedEventHandler(OrderView_Loaded);
            this.KeyDown += new System.Windows.Input.KeyEventHandler(UserControl_KeyDown);
            // Typing filters the items; Enter runs the command (an action key, else the item's details).
            commandText.EditValueChanged += (s, e) => ViewModel.CommandTextChangedCommand.Execute(Convert.ToString(commandText.EditValue));
            // The preview event catches Enter before the editor handles it; other keys do not run
            // the command.
            commandText.PreviewKeyDown += (s, e) => { if (e.Key == Key.Enter) ViewModel.CommandExecuteCommand.Execute(Convert.ToString(commandText.EditValue)); };
            // The null check skips the selection change that fires when the selection is cleared.
            dgItemCatelog.SelectionChanged += (s, e) => { if (dgItemCatelog.SelectedItem != null) ViewModel.ItemCatelogSelectionChangedCommand.Execute(dgItemCatelog.SelectedItem); };

        }

        

        void OrderView_Loaded(object sender, RoutedEventArgs e)
        {
            SetFocus("");
        }


        void ViewModel_SetFocus(object sender, EventArgs e)
        {
            // The sender carries the target control's name; a sender that is not a string becomes
            // null, which is not "" and so goes to FindName.
            SetFocus(sender as string);
        }

        void SetFocus(string controlName)
        {
            if (controlName != "")
            {
                // The name must match a named element inside LayoutRoot that is a Control; an
                // unknown name leaves c null, so Focus() throws, and a non-Control element makes
                // the cast throw.
                Control c = (Control)LayoutRoot.FindName(controlName);
                c.Focus();
            }
            else
            { 
            commandText.SelectAll();
            commandText.Focus();
            }

        }

        void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the event handled stops Escape from bubbling on to parent elements.
                e.Handled = true;
                SetFocus("");
            }
        }

        private void Quantity_GotFocus(object sender, RoutedEventArgs e)
        {
            Quantity.SelectAll();
        }

        private void Price_GotFocus(object sender, RoutedEventArgs e)
        {
            Price.SelectAll();
        }
    }
}
