/*
 * Backs a WPF screen that lists order cues and lets the user add or delete them. On arrival it
 * hides the entry panel and fills the OrderCue collection from the domain service. The add and
 * cancel commands only toggle CreateNewVisible, while save and delete send create or delete
 * commands through DoaminServiceAgencyFactory.UsingFactory and then reload the whole list. Cue and
 * IndexCode carry validation errors through the base class, and saving checks HasErrors after
 * re-running the IndexCode check. IsBusy is set before each domain call and cleared after it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel.Composition;
using System.Collections.ObjectModel;
using SOLRETOR.Restaurant.DomainService.Interface;
using SOLRETOR.Framework.WPF.Shell.Infrastructure;
using SOLRETOR.Framework.WPF.Shell.Infrastructure.Module;
using SOLRETOR.Restaurant.ReadModel.Entities;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using SOLRETOR.Restaurant.Command.OrderCue;

namespace SOLRETOR.Restaurant.WPF.ItemManagement.ViewModels
{
    /// <summary>
    /// Exported through MEF as a non-shared part, so each import gets its own instance with its own
    /// list and entry state.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class OrderCueViewModel : ViewModelBase, INavigationAware
    {
        bool _isBusy;
        /// <summary>
        /// 页面加载时候用于判断是否加载完成的动画标示
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                _isBusy = value;
                base.NotifyPropertyChanged("IsBusy");
            }
        }

        Visibility _createNewVisible;
        /// <summary>
        /// 用于按钮面板的显示
        /// </summary>
        public Visibility CreateNewVisible
        {
            get
            {
                return _createNewVisible;
            }
            set
            {
                _createNewVisible = value;
                base.NotifyPropertyChanged("CreateNewVisible");
            }
        }

        public ObservableCollection<OrderCue> OrderCue
        {
            get;
            set;
        }

        string _cue;
        public string Cue
        {
            get
            {
                return _cue;
            }
            set
            {
                // Setting Cue only clears its error and never adds one, so Cue on its own never
                // blocks a save.
                base.RemoveError("Cue");

                _cue = value;
                base.NotifyPropertyChanged("Cue");
                // Raises CanExecuteChanged on the save command so that bound controls query it
                // again after each edit.
                SaveCommand.RaiseCanExecuteChanged();
            }
        }

        string _indexCode = "";
        public string IndexCode
        {
            get
            {
                return _indexCode;
            }
            set
            {
                base.RemoveError("IndexCode");

                // Only 1 to 3 characters pass once trimmed, as the code is saved, e.g. "A12" and
                // " 12 " are accepted and "", "  " or "1234" is rejected. The value is stored even
                // when rejected, and the error is cleared first so at most one is held.
                if (value.Trim().Length >3 || value.Trim().Length ==0)
                {
                    base.AddError("IndexCode", "必须小于等于3位整数");
                    
                }

                _indexCode = value;
                base.NotifyPropertyChanged("IndexCode");
                SaveCommand.RaiseCanExecuteChanged();
            }
        }

        public DelegateCommand<object> SaveCommand
        {
            get;
            set;
        }

        public DelegateCommand<object> CancelCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Resolved from the service locator when the instance is built, and used only by
        /// ReturnClick to publish its navigation request.
        /// </summary>
        IEventAggregator eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

        public ICommand AddCommand
        {
            get;
            private set;
        }
        
        public ICommand DeleteCommand
        {
            get;
            private set;
        }

        public ICommand ReturnCommand
        {
            get;
            private set;
        }

        [ImportingConstructor]
        public OrderCueViewModel()
        {
            // 添加按钮
            SaveCommand = new DelegateCommand<object>(SaveClick);
            CancelCommand = new DelegateCommand<object>(CancelClick);
            AddCommand = new DelegateCommand<object>(AddClick);
            ReturnCommand = new DelegateCommand<object>(ReturnClick);
            // Delete receives the list of selected rows rather than a single item. Each entry must
            // be an OrderCue, or the cast in DeleteClick throws when the list is enumerated.
            DeleteCommand = new DelegateCommand<System.Collections.IList>(DeleteClick);

            OrderCue = new ObservableCollection<OrderCue>();
        }
        
        private void AddClick(object e)
        {
            CreateNewVisible = Visibility.Visible;
        }

        /// <summary>
        /// Asks the shell to show the item management navigation view in the Home region, rather
        /// than navigating this region directly.
        /// </summary>
        private void ReturnClick(object e)
        {
            // 返回
            eventAggregator.GetEvent<RequestNavigateEvent>().Publish(
                   new RequestNavigateEventContext(SOLRETORRegionType.Home, ModuleInfo.ModuleId, new Uri("SOLRETOR.Restaurant.WPF.ItemManagement.ItemManagementNav", UriKind.Relative), null));
        }

        private void DeleteClick(System.Collections.IList e)
        {
            // An empty selection does nothing, so no busy state is set and no reload happens.
            if (e.Count > 0)
            {
                IsBusy = true;
                var list = e.Cast<OrderCue>();
                // Each selected row becomes its own delete command, and all of them go through one
                // domain service instance. The list is then reloaded from the service rather than
                // having rows removed locally.
                DoaminServiceAgencyFactory.UsingFactory(domainService =>
                {
                    foreach (var item in list)
                    {
                        DeleteOrderCue cmd = new DeleteOrderCue();
                        cmd.OrderCueId = item.OrderCueId;
                        domainService.ExecuteDeleteOrderCueCmd(cmd);
                    }
                });
                // GetAllOrderCue already clears IsBusy, so the next line sets it to false a second
                // time.
                GetAllOrderCue();
                IsBusy = false;
            }
        }

        private bool CanSave()
        {
            // Assigning the field back through the setter re-runs the length check. An untouched
            // IndexCode starts empty, so it gets an error here before HasErrors is read.
            IndexCode = _indexCode;
            if (this.HasErrors)
            {
                return false;
            }
            return true;
        }

        private void SaveClick(object e)
        {
            if (CanSave())
            {
                IsBusy = true;
                // Create, reload and reset all run inside one factory call. Cue is cleared but
                // IndexCode keeps its last value, so after saving code A12 the next entry starts
                // with A12 already filled in.
                DoaminServiceAgencyFactory.UsingFactory(domainService =>
                {
                    CreateOrderCue cueCreate = new CreateOrderCue();
                    cueCreate.OrderCue = this.Cue;
                    // Only the index code is trimmed, as its length was checked.
                    cueCreate.IndexCode = this.IndexCode.Trim();
                    domainService.ExecuteCreateOrderCueCmd(cueCreate);
                    GetAllOrderCue();
                    Cue = "";
                    CreateNewVisible = Visibility.Collapsed;
                    
                });
                IsBusy = false;
            }
        }

        private void CancelClick(object e)
        {
            CreateNewVisible = Visibility.Collapsed;
        }

        private void GetAllOrderCue()
        {
            // Replaces the collection's contents in place rather than assigning a new collection.
            // The OrderCue property raises no change notification, so bound views only see updates
            // made this way.
            DoaminServiceAgencyFactory.UsingFactory(domainService =>
            {
                var cueQueryReulst = domainService.GetAllOrderCue();
                OrderCue.Clear();
                foreach (var item in cueQueryReulst)
                {
                    OrderCue.Add(item);
                }
            });
            IsBusy = false;
        }

        #region INavigationAware的方法

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false makes Prism create a new view each time navigation targets this
            // page, instead of reusing this one.
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // 页面导航至此的时候，需要初始化这些数据
            IsBusy = true;
            // The entry panel starts hidden on every arrival, and the list is loaded fresh.
            // GetAllOrderCue then clears IsBusy.
            CreateNewVisible = Visibility.Collapsed;
            GetAllOrderCue();
        }

        #endregion
        
    }
}
