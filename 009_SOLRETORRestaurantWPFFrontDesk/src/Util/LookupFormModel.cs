using System;
using System.Collections;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Windows.Controls;
using SOLRETOR.Framework.WPF.Shell.Infrastructure.Module;

namespace SOLRETOR.Restaurant.WPF.FrontDesk.Util
{
    /// <summary>
    /// The room board's in-view lookup (the LookupForm child window of RoomStatusView): a caption, a
    /// search box whose text GetData turns into DataSource, and OK/Cancel, which close the form and
    /// hand the OK flag and the chosen rows (empty after Cancel) to the callback given to Show.
    /// </summary>
    public class LookupFormModel : ViewModelBase
    {
        private object _dataSource;
        private string _headerMessage;
        private string _searchText = "";
        private WindowState _formState = WindowState.Closed;
        private Action<bool, IList> _callback;

        public LookupFormModel()
        {
            OKCommand = new DelegateCommand<IList>(selected => Close(true, selected));
            CancelCommand = new DelegateCommand<object>(e => Close(false, null));
        }

        public ICommand OKCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// Called with the search text; it sets DataSource.
        /// </summary>
        public Action<string> GetData { get; set; }

        public object DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; NotifyPropertyChanged("DataSource"); }
        }

        public string HeaderMessage
        {
            get { return _headerMessage; }
            set { _headerMessage = value; NotifyPropertyChanged("HeaderMessage"); }
        }

        /// <summary>
        /// Typing in the open form searches again.
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                _searchText = value;
                NotifyPropertyChanged("SearchText");
                if (FormState == WindowState.Open && GetData != null)
                {
                    GetData(value);
                }
            }
        }

        public WindowState FormState
        {
            get { return _formState; }
            set { _formState = value; NotifyPropertyChanged("FormState"); }
        }

        public void Show(Action<bool, IList> callback)
        {
            _callback = callback;
            GetData(SearchText);
            FormState = WindowState.Open;
        }

        private void Close(bool ok, IList selected)
        {
            FormState = WindowState.Closed;
            // Cleared before the call, since a callback may open the form again with a new one.
            var callback = _callback;
            _callback = null;
            if (callback != null)
            {
                callback(ok, selected ?? new ArrayList());
            }
        }
    }
}
