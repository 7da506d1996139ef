using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using SOLRETOR.Framework.WPF.Shell.Infrastructure;
using SOLRETOR.Framework.WPF.Shell.Infrastructure.Module;
using SOLRETOR.Restaurant.ReadModel.Entities;

namespace SOLRETOR.Restaurant.WPF.ItemManagement.ViewModels
{
    /// <summary>
    /// The void reasons (the choices of the front desk's void-item dialog): list, add through the
    /// create panel, delete the selected ones, return to the navigation page.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ItemVoidReasonViewModel : ViewModelBase, INavigationAware
    {
        private Visibility _createNewVisible;
        private string _reason = "";
        private string _indexCode = "";
        IEventAggregator eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

        public ObservableCollection<ItemVoidReason> ItemVoidReasons { get; set; }

        public Visibility CreateNewVisible
        {
            get { return _createNewVisible; }
            set { _createNewVisible = value; NotifyPropertyChanged("CreateNewVisible"); }
        }

        public string Reason
        {
            get { return _reason; }
            set
            {
                RemoveError("Reason");
                if (string.IsNullOrEmpty(value))
                {
                    AddError("Reason", "必填");
                }
                _reason = value;
                NotifyPropertyChanged("Reason");
            }
        }

        public string IndexCode
        {
            get { return _indexCode; }
            set
            {
                RemoveError("IndexCode");
                // Unlike the catalogue forms, there is no uniqueness query here. Duplicates are
                // left to the create command, whose message is shown.
                if (value.Trim().Length > 10 || value.Trim().Length == 0)
                {
                    AddError("IndexCode", "索引码必须为10字以内");
                }
                _indexCode = value;
                NotifyPropertyChanged("IndexCode");
            }
        }

        public ICommand AddCommand { get; private set; }
        public ICommand SaveCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand DeleteCommand { get; private set; }
        public ICommand ReturnCommand { get; private set; }

        public ItemVoidReasonViewModel()
        {
            ItemVoidReasons = new ObservableCollection<ItemVoidReason>();
            // Add and Cancel only toggle the panel; Reason, IndexCode and their errors keep their
            // previous values.
            AddCommand = new DelegateCommand<object>(e => CreateNewVisible = Visibility.Visible);
            CancelCommand = new DelegateCommand<object>(e => CreateNewVisible = Visibility.Collapsed);
            SaveCommand = new DelegateCommand<object>(SaveClick);
            // The parameter is the list of selected items. Every element must be an
            // ItemVoidReason, or Cast throws.
            DeleteCommand = new DelegateCommand<IList>(DeleteClick);
            ReturnCommand = new DelegateCommand<object>(e => eventAggregator.GetEvent<RequestNavigateEvent>().Publish(
                new RequestNavigateEventContext(SOLRETORRegionType.SOLRETORMainRegion, ModuleInfo.ModuleId, new Uri(ViewNames.ItemManagementNav, UriKind.Relative))));
        }

        private void SaveClick(object e)
        {
            Reason = _reason;
            IndexCode = _indexCode;
            if (HasErrors) return;

            string message = null;
            DoaminServiceAgencyFactory.UsingFactory(domainService =>
            {
                var result = domainService.ExecuteCreateItemVoidReasonCmd(Reason.Trim(), IndexCode.Trim());
                if (!result.IsSuccess) message = result.Message;
            });
            if (message != null)
            {
                MessageBox.Show(message);
                return;
            }
            GetAllItemVoidReason();
            CreateNewVisible = Visibility.Collapsed;
        }

        private void DeleteClick(IList e)
        {
            // An empty selection makes no service call and no reload.
            if (e.Count > 0)
            {
                // The selection is copied first, so the loop does not depend on the selection list
                // the view keeps.
                var reasons = e.Cast<ItemVoidReason>().ToList();
                DoaminServiceAgencyFactory.UsingFactory(domainService =>
                {
                    foreach (var reason in reasons)
                    {
                        // Each reason is deleted by its own command, and the results are not read.
                        domainService.ExecuteDeleteItemVoidReasonCmd(reason.ItemVoidReasonId);
                    }
                });
                GetAllItemVoidReason();
            }
        }

        private void GetAllItemVoidReason()
        {
            DoaminServiceAgencyFactory.UsingFactory(domainService =>
            {
                var reasons = domainService.GetAllItemVoidReason();
                // Clear runs only after the fetch returns, so a failing fetch leaves the current
                // list as it was.
                ItemVoidReasons.Clear();
                foreach (var reason in reasons)
                {
                    ItemVoidReasons.Add(reason);
                }
            });
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The default of Visibility is Visible, so without this line the create panel would
            // show on arrival.
            CreateNewVisible = Visibility.Collapsed;
            GetAllItemVoidReason();
        }
    }
}
