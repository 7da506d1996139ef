/*
 * Lists item catalogs for a WPF view and turns the view's commands into navigation requests or
 * deletions. Each time the view model is navigated to, it sets IsBusy and loads every catalog
 * through a domain service call into the ItemCatelogs collection the view binds to. Home, Add and
 * Edit publish a RequestNavigateEvent on the shared event aggregator, naming the main region, this
 * module's id and a view name. Edit also adds the selected catalog's id as a query. Delete sends
 * one delete command per selected catalog and then reloads the whole list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Prism;
using System.Collections.ObjectModel;
using SOLRETOR.Framework.WPF.Shell.Infrastructure;
using SOLRETOR.Framework.WPF.Shell.Infrastructure.Module;
using SOLRETOR.Restaurant.Command.ItemCatelog;
using SOLRETOR.Restaurant.DomainService.Interface;
using SOLRETOR.Restaurant.ReadModel.Entities;

namespace SOLRETOR.Restaurant.WPF.ItemManagement
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ItemCatelogListViewModel : ViewModelBase, INavigationAware
    {
        #region Private Fields
        private bool _isBusy;
        #endregion

        #region Public Properties
        public ICommand AddCommand
        { get; private set; }

        public ICommand EditCommand
        { get; private set; }

        public ICommand DeleteCommand
        { get; private set; }

        public ICommand HomeCommand
        { get; private set; }

        public bool IsBusy
        {
            get { return _isBusy; }
            // Raises IsBusy change notification on every assignment, including when the value does
            // not change.
            set
            {
                _isBusy = value;
                NotifyPropertyChanged("IsBusy");
            }
        }

        /// <summary>
        /// The auto-property raises no change notification, so the view sees only the changes made
        /// inside this one collection instance.
        /// </summary>
        public ObservableCollection<ItemCatelog> ItemCatelogs { get; set; }
        #endregion

        #region Private Members
        /// <summary>
        /// Resolved from the service locator in a field initializer, which runs before the
        /// constructor body, so ServiceLocator.Current must be set before this view model is
        /// created.
        /// </summary>
        private IEventAggregator eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>(); 
        #endregion

        #region Constructor
        public ItemCatelogListViewModel()
        {
            HomeCommand = new DelegateCommand<object>(HomeClick);
            AddCommand = new DelegateCommand<object>(AddClick);
            // Delete and Edit take the view's selected rows as an IList, while Home and Add ignore
            // their argument.
            DeleteCommand = new DelegateCommand<IList>(DeleteClick);
            EditCommand = new DelegateCommand<IList>(EditClick);
            ItemCatelogs = new ObservableCollection<ItemCatelog>();
        }

        #region Command Action
        private void HomeClick(object e)
        {
            eventAggregator
                .GetEvent<RequestNavigateEvent>()
                .Publish(new RequestNavigateEventContext(SOLRETORRegionType.SOLRETORMainRegion,
                                                ModuleInfo.ModuleId,
                                                new Uri(ViewNames.ItemManagementNav, UriKind.Relative)));
        }

        private void AddClick(object e)
        {
            eventAggregator
                .GetEvent<RequestNavigateEvent>()
                .Publish(new RequestNavigateEventContext(SOLRETORRegionType.SOLRETORMainRegion,
                                                ModuleInfo.ModuleId,
                                                new Uri(ViewNames.NewItemCatelogView, UriKind.Relative)));
        }

        private void EditClick(IList e)
        {
            // An empty selection does nothing; with several rows selected, only the first is
            // edited.
            if (e.Count > 0)
            {
                var itemCatelog = e.Cast<ItemCatelog>().First();
                UriQuery uriQuery = new UriQuery();
                // For a catalog with id 5 the target becomes EditItemCatelogView?id=5, so the id
                // travels in the navigation URI.
                uriQuery.Add("id", itemCatelog.ItemCatelogId.ToString());
                eventAggregator
                    .GetEvent<RequestNavigateEvent>()
                    .Publish(new RequestNavigateEventContext(SOLRETORRegionType.SOLRETORMainRegion,
                                                    ModuleInfo.ModuleId,
                                                    new Uri(ViewNames.EditItemCatelogView + uriQuery.ToString(), UriKind.Relative)));
            }
        }

        private void DeleteClick(IList e)
        {
            if (e.Count > 0)
            {
                // Cast is lazy, so the selection is read inside the service callback below, and
                // any element that is not an ItemCatelog throws there.
                var itemCatelogs = e.Cast<ItemCatelog>(); ;
                // Each selected catalog is deleted by its own command through one service agency,
                // and the reload runs only after UsingFactory returns.
                DoaminServiceAgencyFactory.UsingFactory(domainService =>
                                                            {
                                                                foreach(var itemCatelog in itemCatelogs)
                                                                {
                                                                    var cmd = new DeleteItemCatelog();
                                                                    cmd.ItemCatelogId = itemCatelog.ItemCatelogId;
                                                                    domainService.ExecuteDeleteItemCatelogCmd(cmd);
                                                                }
                                                            });

                // Reloads the list from the service instead of removing rows locally, so the view
                // shows what the service holds after the deletes.
                GetAllItemCatelog();
            }
        }
        private void GetAllItemCatelog()
        {
            DoaminServiceAgencyFactory.UsingFactory(domainService =>
            {
                List<ItemCatelog> itemCatelogs = domainService.GetAllItemCatelog();
                // Cleared and refilled in place rather than replaced, so bindings to this instance
                // see the change.
                this.ItemCatelogs.Clear();
                foreach (var item in itemCatelogs)
                {
                    this.ItemCatelogs.Add(item);
                }

            });
            // Ends the busy state that OnNavigatedTo begins.
            IsBusy = false;
        }
        #endregion
        
        #endregion
        #region INavigationAware”实现
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false makes Prism navigation create a new view instead of reusing an
            // existing one, so each visit starts with a fresh load.
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            IsBusy = true;
            GetAllItemCatelog();
        }
        #endregion
    }
}
