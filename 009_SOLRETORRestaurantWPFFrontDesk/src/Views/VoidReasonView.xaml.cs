/*
 * Dialog window that focuses cbeVoidReason as soon as it is created.
 */
using System.Windows;
using System.Windows.Controls;

namespace SOLRETOR.Restaurant.WPF.FrontDesk.Views
{
	public partial class VoidReasonView : Window
	{
		public VoidReasonView()
		{
			this.InitializeComponent();
			cbeVoidReason.Focus();
		}
	}
}
