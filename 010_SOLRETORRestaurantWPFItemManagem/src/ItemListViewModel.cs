/*
 * Shows every item in a list view and maps the view's commands to navigation requests or
 * deletions. Navigating to it sets IsBusy, and then a domain service call fills the Items
 * collection the view binds to. Home, Add and Edit publish a RequestNavigateEvent on the shared
 * aggregator with the main region, this module's id and a view name. Edit adds the first selected
 * item's id as a query. Delete issues one delete command per selected item and then reloads all
 * items.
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
    public class ItemListViewModel : ViewModelBase, INavigationAware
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
            // Notifies on each assignment, whether or not the value changed.
            set
            {
                _isBusy = value;
                NotifyPropertyChanged("IsBusy");
            }
        }

        /// <summary>
        /// Refilled in place, because the property itself raises no change notification and so a
        /// new instance would not reach existing bindings.
        /// </summary>
        public ObservableCollection<SOLRETOR.Restaurant.ReadModel.Entities.Item> Items { get; set; }
        #endregion

        #region Private Members
        /// <summary>
        /// Taken from the service locator before the constructor body runs, so
        /// ServiceLocator.Current must already be set when this view model is built.
        /// </summary>
        private IEventAggregator eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>(); 
        #endregion

        #region Constructor
        public ItemListViewModel()
        {
            HomeCommand = new DelegateCommand<object>(HomeClick);
            AddCommand = new DelegateCommand<object>(AddClick);
            // Delete and Edit receive the selected rows as an IList, while Home and Add ignore
            // their argument.
            DeleteCommand = new DelegateCommand<IList>(DeleteClick);
            EditCommand = new DelegateCommand<IList>(EditClick);
            Items = new ObservableCollection<SOLRETOR.Restaurant.ReadModel.Entities.Item>();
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
                                                new Uri(ViewNames.NewItemView, UriKind.Relative)));
        }

        private void EditClick(IList e)
        {
            // Does nothing when no row is selected; with several rows selected, only the first is
            // opened for editing.
            if (e.Count > 0)
            {
                var item = e.Cast<SOLRETOR.Restaurant.ReadModel.Entities.Item>().First();
                UriQuery uriQuery = new UriQuery();
                // An item with id 12 yields EditItemView?id=12 as the relative navigation target.
                uriQuery.Add("id", item.ItemId.ToString());
                eventAggregator
                    .GetEvent<RequestNavigateEvent>()
                    .Publish(new RequestNavigateEventContext(SOLRETORRegionType.SOLRETORMainRegion,
                                                    ModuleInfo.ModuleId,
                                                    new Uri(ViewNames.EditItemView + uriQuery.ToString(), UriKind.Relative)));
            }
        }

        private void DeleteClick(IList e)
        {
            if (e.Count > 0)
            {
                // Cast is deferred, so the selection is enumerated inside the service callback,
                // and each element there must be an Item or the cast throws.
                var items = e.Cast<SOLRETOR.Restaurant.ReadModel.Entities.Item>(); ;
                // All deletes go through one service agency, each as its own DeleteItem command,
                // and GetAllItem runs after UsingFactory returns.
                DoaminServiceAgencyFactory.UsingFactory(domainService =>
                                                            {
                                                                foreach(var item in items)
                                                                {
                                                                    var cmd = new SOLRETOR.Restaurant.Command.Item.DeleteItem();
                                                                    cmd.ItemId = item.ItemId;
                                                                    domainService.ExecuteDeleteItemCmd(cmd);
                                                                }
                                                            });

                // The list is reloaded from the service instead of having rows removed locally.
                GetAllItem();
            }
        }
        private void GetAllItem()
        {
            DoaminServiceAgencyFactory.UsingFactory(domainService =>
            {
                List<SOLRETOR.Restaurant.ReadModel.Entities.Item> items = domainService.GetAllItem();
                // Cleared and refilled rather than replaced, which keeps the bound collection
                // instance.
                this.Items.Clear();
                foreach (var item in items)
                {
                    this.Items.Add(item);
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
            // False makes Prism build a new view on every navigation instead of reusing one, so
            // each visit triggers a fresh load.
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            IsBusy = true;
            GetAllItem();
        }
        #endregion
    }
}
