/*
 * A dialog whose OK and Cancel buttons only set DialogResult, which closes a window opened with
 * ShowDialog and returns true or false.
 */
using System.Windows;

using SOLRETOR.Restaurant.WPF.FrontDesk.ViewModels;

namespace SOLRETOR.Restaurant.WPF.FrontDesk.Views
{
    public partial class TransactionRoomView : Window
    {
        public TransactionRoomView()
        {
            InitializeComponent();
            OKButton.Click += (s, e) =>
            {
                this.DialogResult = true;
            };

            CancelButton.Click += (s, e) =>
            {
                this.DialogResult = false;
            };

        }
    }
}
