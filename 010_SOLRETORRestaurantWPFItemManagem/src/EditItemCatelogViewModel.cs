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
    /// Form for changing the item catalogue given by the "id" navigation parameter, with the rules
    /// of the new-catalogue form (its own index code does not count as taken).
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class EditItemCatelogViewModel : ViewModelBase, INavigationAware
    {
        private Guid itemCatelogId;
        private string _title = "";
        private string _indexCode = "";
        IEventAggregator eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

        public DelegateCommand<object> SaveCommand { get; set; }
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
                // The length is checked after trimming, so 1 to 10 characters are allowed, e.g. "
                // ab " passes. A null value throws at Trim.
                if (value.Trim().Length > 10 || value.Trim().Length == 0)
                {
                    AddError("IndexCode", "索引码必须为10字以内");
                }
                else
                {
                    // Every assignment that passes the length check queries the domain service
                    // once.
                    DoaminServiceAgencyFactory.UsingFactory(domainService =>
                    {
                        // itemCatelogId must already be set, which OnNavigatedTo does before it
                        // assigns IndexCode. Otherwise the catalogue's own code would be checked
                        // against Guid.Empty instead of this id.
                        if (domainService.ItemCatelogIndexCodeExist(itemCatelogId, value.Trim())) AddError("IndexCode", "索引码已存在");
                    });
                }
                _indexCode = value;
                NotifyPropertyChanged("IndexCode");
            }
        }

        public EditItemCatelogViewModel()
        {
            SaveCommand = new DelegateCommand<object>(SaveClick);
            CancelCommand = new DelegateCommand<object>(e => BackToList());
        }

        private void SaveClick(object e)
        {
            // Re-running the setters rebuilds the errors, including the uniqueness query, before
            // HasErrors is read.
            Title = _title;
            IndexCode = _indexCode;
            if (HasErrors) return;

            string message = null;
            DoaminServiceAgencyFactory.UsingFactory(domainService =>
            {
                var result = domainService.ExecuteUpdateItemCatelogCmd(itemCatelogId, Title.Trim(), IndexCode.Trim());
                // The service can still reject the update; its message is shown and the form stays
                // open.
                if (!result.IsSuccess) message = result.Message;
            });
            if (message != null)
            {
                MessageBox.Show(message);
                return;
            }
            BackToList();
        }

        private void BackToList()
        {
            eventAggregator.GetEvent<RequestNavigateEvent>().Publish(new RequestNavigateEventContext(
                SOLRETORRegionType.SOLRETORMainRegion, ModuleInfo.ModuleId, new Uri(ViewNames.ItemCatelogListView, UriKind.Relative)));
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Precondition: a parseable "id".
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            itemCatelogId = Guid.Parse(navigationContext.Parameters["id"]);
            DoaminServiceAgencyFactory.UsingFactory(domainService =>
            {
                var itemCatelog = domainService.GetItemCatelogById(itemCatelogId);
                // Loading through the setters validates stored values, so a stored code that is
                // now taken shows an error at once.
                Title = itemCatelog.Title;
                IndexCode = itemCatelog.IndexCode;
            });
        }
    }
}
