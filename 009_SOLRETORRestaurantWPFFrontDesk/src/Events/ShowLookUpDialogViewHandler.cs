using System;
using System.Collections.Generic;

namespace SOLRETOR.Restaurant.WPF.FrontDesk.Events
{
    /// <summary>
    /// Payload of the lookup dialog event. DisplayColumns holds the property names shown and
    /// DisplayColumnsTitle their headers, paired by index. The callback gets the dialog result and
    /// the chosen rows (null after Cancel).
    /// </summary>
    public class ShowLookUpDialogViewHandler
    {
        public ShowLookUpDialogViewHandler(object dataSource, List<string> displayColumnsTitle, List<string> displayColumns,
            bool allowMutipleSelection, int formWidth, string message, Action<bool?, List<object>> callback)
        {
            DataSource = dataSource;
            DisplayColumnsTitle = displayColumnsTitle;
            DisplayColumns = displayColumns;
            AllowMutipleSelection = allowMutipleSelection;
            FormWidth = formWidth;
            Message = message;
            Callback = callback;
        }

        public object DataSource { get; set; }
        public List<string> DisplayColumnsTitle { get; set; }
        public List<string> DisplayColumns { get; set; }
        public bool AllowMutipleSelection { get; set; }
        public int FormWidth { get; set; }
        public string Message { get; set; }
        public Action<bool?, List<object>> Callback { get; set; }
    }
}
