using System;
using System.ComponentModel.Composition;
using System.Windows;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using SOLRETOR.Framework.WPF.Shell.Infrastructure;
using SOLRETOR.Framework.WPF.Shell.Infrastructure.Module;

namespace SOLRETOR.Restaurant.WPF.ItemManagement
{
    /// <summary>
    /// Form for creating one item catalogue: title required, index code 1 to 10 characters and
    /// unique. Save goes back to the catalogue list, Save&amp;Next opens an empty form again.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class NewItemCatelogViewModel : ViewModelBase, INavigationAware
    {
        private string _title = "";
        private string _indexCode = "";
        IEventAggregator eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

        public DelegateCommand<object> SaveCommand { get; set; }
        public DelegateCommand<object> SaveNextCommand { get; set; }
        public DelegateCommand<object> CancelCommand { get; set; }

        public string Title
        {
            get { return _title; }
            set
            {
                RemoveError("Title");
                if (string.IsNullOrEmpty(value))
                {
                    AddError("Title", "必填");
                }
                _title = value;
                NotifyPropertyChanged("Title");
            }
        }

        public string IndexCode
        {
            get { return _indexCode; }
            set
            {
                RemoveError("IndexCode");
                // The trimmed length must be 1 to 10, and the uniqueness query only runs when this
                // holds.
                if (value.Trim().Length > 10 || value.Trim().Length == 0)
                {
                    AddError("IndexCode", "索引码必须为10字以内");
                }
                else
                {
                    DoaminServiceAgencyFactory.UsingFactory(domainService =>
                    {
                        // Guid.Empty excludes no catalogue, so every existing code counts as
                        // taken.
                        if (domainService.ItemCatelogIndexCodeExist(Guid.Empty, value.Trim())) AddError("IndexCode", "索引码已存在");
                    });
                }
                _indexCode = value;
                NotifyPropertyChanged("IndexCode");
            }
        }

        public NewItemCatelogViewModel()
        {
            SaveCommand = new DelegateCommand<object>(e => Save(ViewNames.ItemCatelogListView));
            // Save&Next navigates to this same view. With NonShared creation and
            // IsNavigationTarget false, a fresh view model with empty fields is created.
            SaveNextCommand = new DelegateCommand<object>(e => Save(ViewNames.NewItemCatelogView));
            CancelCommand = new DelegateCommand<object>(e => Navigate(ViewNames.ItemCatelogListView));
        }

        private void Save(string nextView)
        {
            // Re-running the setters rebuilds the errors before HasErrors is read.
            Title = _title;
            IndexCode = _indexCode;
            if (HasErrors) return;

            // message stays null only when the create succeeded, and only then does navigation
            // happen.
            string message = null;
            DoaminServiceAgencyFactory.UsingFactory(domainService =>
            {
                var result = domainService.ExecuteCreateItemCatelogCmd(Title.Trim(), IndexCode.Trim());
                if (!result.IsSuccess) message = result.Message;
            });
            if (message != null)
            {
                MessageBox.Show(message);
                return;
            }
            Navigate(nextView);
        }

        private void Navigate(string view)
        {
            eventAggregator.GetEvent<RequestNavigateEvent>().Publish(new RequestNavigateEventContext(
                SOLRETORRegionType.SOLRETORMainRegion, ModuleInfo.ModuleId, new Uri(view, UriKind.Relative)));
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false makes each navigation create a new instance rather than reuse this
            // one.
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }
    }
}
