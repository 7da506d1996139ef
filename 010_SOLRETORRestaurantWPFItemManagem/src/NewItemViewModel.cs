/*
 * Backs the form that creates an item. Each validating setter clears and rebuilds its own errors
 * through RemoveError and AddError, and the Title setter also fills ShortCut from the title
 * through ConvertToPinYin. Save and Save&Next first re-run those setters in CanSave, then build a
 * CreateItem command from the current fields and execute it inside
 * DoaminServiceAgencyFactory.UsingFactory. Save returns to the item list. Save&Next navigates to
 * this view again with a query that carries some of the saved values, so the next form starts
 * prefilled. OnNavigatedTo reloads the catalog list on every navigation and reads that query back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using SOLRETOR.Framework.WPF.Shell.Infrastructure;
using SOLRETOR.Framework.WPF.Shell.Infrastructure.Module;
using SOLRETOR.Restaurant.Command.Item;
using SOLRETOR.Restaurant.DomainService.Interface;
using SOLRETOR.Restaurant.ReadModel.Entities;
using SOLRETOR.Restaurant.Utility;

namespace SOLRETOR.Restaurant.WPF.ItemManagement
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class NewItemViewModel : ViewModelBase, INavigationAware
    {
        /// <summary>
        /// The IsBusy property below is declared with new, so it hides the base member. Code that
        /// holds this object as a ViewModelBase reads the base member, not this field.
        /// </summary>
        private bool _isBusy = false;
        /// <summary>
        /// Created once in the constructor and refilled in place by GetAllItemCatelog, so bindings
        /// keep the same collection instance.
        /// </summary>
        public ObservableCollection<ItemCatelog> ItemCatelogs { get; set; }

        private string _title;

        public new bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                NotifyPropertyChanged("IsBusy");
            }
        }

        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                RemoveError("Title");
                // Null and empty both fail. A title of only spaces passes, because it is not
                // trimmed.
                if (string.IsNullOrEmpty(value) || value == null)
                {
                    AddError("Title", "必填");
                }
                _title = value;
                // ShortCut is regenerated only for a non-empty title, so clearing the title leaves
                // the previous shortcut in place.
                if (!string.IsNullOrEmpty(_title))
                {
                    ShortCut = ConvertToPinYin.Convert(_title);
                }
                NotifyPropertyChanged("Title");
                SaveCommand.RaiseCanExecuteChanged();
                SaveNextCommand.RaiseCanExecuteChanged();
            }
        }

        private Guid _itemCatelogId;
        public Guid ItemCatelogId
        {
            get
            {
                return _itemCatelogId;
            }
            set
            {
                RemoveError("ItemCatelogId");
                // Guid.Empty stands for "no catalog chosen", so the default value of the field
                // always fails validation.
                if (value == Guid.Empty)
                {
                    AddError("ItemCatelogId", "必填");
                }
                _itemCatelogId = value;
                NotifyPropertyChanged("ItemCatelogId");
                SaveCommand.RaiseCanExecuteChanged();
                SaveNextCommand.RaiseCanExecuteChanged();
            }
        }

        private bool _enabled;
        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
                NotifyPropertyChanged("Enabled");
            }
        }


        private decimal _costPrice;
        public decimal CostPrice
        {
            get
            {
                return _costPrice;
            }
            set
            {
                _costPrice = value;
                NotifyPropertyChanged("CostPrice");
            }
        }


        private decimal _price;
        public decimal Price
        {
            get
            {
                return _price;
            }
            set
            {
                _price = value;
                NotifyPropertyChanged("Price");
            }
        }

        /// <summary>
        /// Starts as an empty string, not null, so SaveNextClick's IsNullOrEmpty check and the
        /// query value are both "" for an untouched unit.
        /// </summary>
        private string _unit = "";
        public string Unit
        {
            get
            {
                return _unit;
            }
            set
            {
                _unit = value;
                NotifyPropertyChanged("Unit");
            }
        }


        private string _produceDepartment = "";
        public string ProduceDepartment
        {
            get
            {
                return _produceDepartment;
            }
            set
            {
                _produceDepartment = value;
                NotifyPropertyChanged("ProduceDepartment");
            }
        }

        private bool _canOverridePrice;
        public bool CanOverridePrice
        {
            get
            {
                return _canOverridePrice;
            }
            set
            {
                _canOverridePrice = value;
                NotifyPropertyChanged("CanOverridePrice");
            }
        }

        /// <summary>
        /// Starts empty, so on an untouched form CanSave re-runs the setter with "" and gets the
        /// length error, which blocks saving.
        /// </summary>
        private string _indexCode = "";
        public string IndexCode
        {
            get
            {
                return _indexCode;
            }
            set
            {
                RemoveError("IndexCode");
                // Rule: the code, trimmed as it is saved, must be 1 to 10 characters. value must be
                // non-null because it is trimmed first. Uniqueness is only checked with the domain
                // service when the length passes, so a length error and a duplicate error never
                // appear together.
                if (value.Trim().Length > 10 || value.Trim().Length == 0)
                {
                    AddError("IndexCode", "索引码必须为10字以内");
                }
                else
                {
                    // The check uses the trimmed text, but the untrimmed value is what gets
                    // stored. For example, " 12 " is checked as "12" and kept as " 12 " until
                    // GetCommand trims it.
                    ValidateIndexCodeUnique(value.Trim());
                }
                _indexCode = value;
                NotifyPropertyChanged("IndexCode");
            }
        }
        private string _shortCut = "";
        public string ShortCut
        {
            get
            {
                return _shortCut;
            }
            set
            {
                _shortCut = value;
                NotifyPropertyChanged("ShortCut");
            }
        }

        public DelegateCommand<object> SaveCommand { get; set; }

        public DelegateCommand<object> SaveNextCommand { get; set; }

        public DelegateCommand<object> CancelCommand { get; set; }
        /// <summary>
        /// Resolved through ServiceLocator while fields are initialized, so the service locator
        /// must be set up before this class is constructed.
        /// </summary>
        IEventAggregator eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

        public NewItemViewModel()
        {

            // The commands must exist before any validating setter runs, because those setters
            // call RaiseCanExecuteChanged on them.
            SaveNextCommand = new DelegateCommand<object>(this.SaveNextClick);
            SaveCommand = new DelegateCommand<object>(this.SaveClick);
            CancelCommand = new DelegateCommand<object>(this.CancelClick);
            ItemCatelogs = new ObservableCollection<ItemCatelog>();
            // New items default to enabled. This is assigned through the property so that the
            // change notification fires.
            Enabled = true;
        }

        /// <summary>
        /// Re-runs each validating setter with its current value so the errors are rebuilt before
        /// HasErrors is read. This also repeats the index code uniqueness lookup on every save. The
        /// shortcut the Title setter regenerates is put back, so an edited shortcut is kept.
        /// </summary>
        private bool CanSave()
        {
            GetErrors(null);
            string shortCut = _shortCut;
            Title = _title;
            ShortCut = shortCut;
            ItemCatelogId = _itemCatelogId;
            IndexCode = _indexCode;

            // HasErrors reflects the errors just rebuilt by the setters above. Any one of the
            // title, catalog or index code errors stops the save.
            if (HasErrors) return false;

            return true;
        }

        private CreateItem GetCommand()
        {
            return new CreateItem()
            {
                ItemCatelogId = this.ItemCatelogId,
                Title = this.Title,
                Enabled = this.Enabled,
                CostPrice = this.CostPrice,
                Price = this.Price,
                Unit = this.Unit,
                ProduceDepartment = this.ProduceDepartment,
                CanOverridePrice = this.CanOverridePrice,
                IndexCode = this.IndexCode.Trim(),
                ShortCut = this.ShortCut

            };
        }

        /// <summary>
        /// If CanSave fails, nothing is sent. The rebuilt errors stay on the form for the user to
        /// correct.
        /// </summary>
        private void SaveClick(object e)
        {
            if (CanSave())
            {
                IsBusy = true;
                DoaminServiceAgencyFactory.UsingFactory(
                     domainService =>
                     {
                         CreateItem cmd = GetCommand();
                         domainService.ExecuteCreateItemCmd(cmd);
                         // Navigation to the list is published inside the callback, after
                         // ExecuteCreateItemCmd. If that call throws, this line is not reached.
                         eventAggregator.GetEvent<RequestNavigateEvent>().Publish(new RequestNavigateEventContext(SOLRETORRegionType.MainRegion, ModuleInfo.ModuleId, new Uri("SOLRETOR.Restaurant.WPF.ItemManagement.ItemListView", UriKind.Relative), null));
                     }
                     );
                IsBusy = false;
            }
        }

        /// <summary>
        /// Same validation and create steps as SaveClick, but it reopens the new-item view instead
        /// of the list, passing the fields a user is likely to repeat.
        /// </summary>
        private void SaveNextClick(object e)
        {
            if (CanSave())
            {

                IsBusy = true;
                DoaminServiceAgencyFactory.UsingFactory(
                     domainService =>
                     {
                         CreateItem cmd = GetCommand();
                         domainService.ExecuteCreateItemCmd(cmd);
                         Microsoft.Practices.Prism.UriQuery uriQuery = new UriQuery();
                         // Each string is mapped to "" when null, so the query always carries
                         // every key. OnNavigatedTo relies on that when it reads and parses them.
                         uriQuery.Add("Unit", string.IsNullOrEmpty(cmd.Unit) ? "" : cmd.Unit);
                         uriQuery.Add("ProduceDepartment", string.IsNullOrEmpty(cmd.ProduceDepartment) ? "" : cmd.ProduceDepartment);
                         // Price and CostPrice are written with ToString and read back with
                         // decimal.Parse in OnNavigatedTo. Both use the current culture, so the
                         // round trip holds within one running culture.
                         uriQuery.Add("Price", cmd.Price.ToString());
                         uriQuery.Add("ItemCatelogId", cmd.ItemCatelogId.ToString());
                         uriQuery.Add("CostPrice", cmd.CostPrice.ToString());
                         // The trimmed code that was just saved is passed on. OnNavigatedTo turns
                         // it into the next code, so "105" becomes "106".
                         uriQuery.Add("IndexCode", cmd.IndexCode);

                         // The query string is appended directly to the view name. The target view
                         // receives these values as its navigation parameters.
                         eventAggregator.GetEvent<RequestNavigateEvent>().Publish(new RequestNavigateEventContext(SOLRETORRegionType.MainRegion, ModuleInfo.ModuleId, new Uri("SOLRETOR.Restaurant.WPF.ItemManagement.NewItemView" + uriQuery.ToString(), UriKind.Relative), null));
                     }
                     );
                IsBusy = false;
            }
        }

        /// <summary>
        /// Returns to the list without saving. Whatever is in the form is not sent anywhere.
        /// </summary>
        private void CancelClick(object e)
        {

            eventAggregator.GetEvent<RequestNavigateEvent>().Publish(new RequestNavigateEventContext(SOLRETORRegionType.MainRegion, ModuleInfo.ModuleId, new Uri("SOLRETOR.Restaurant.WPF.ItemManagement.ItemListView", UriKind.Relative), null));
        }


        private void GetAllItemCatelog()
        {
            DoaminServiceAgencyFactory.UsingFactory(
                domainService =>
                  {
                      List<ItemCatelog> list = domainService.GetAllItemCatelog();
                      // Clearing first keeps repeated navigations from adding the same catalogs
                      // twice.
                      ItemCatelogs.Clear();
                      foreach (var item in list)
                      {
                          ItemCatelogs.Add(item);
                      }
                  }
                );
        }

        private void ValidateIndexCodeUnique(string indexCode)
        {
            DoaminServiceAgencyFactory.UsingFactory(
                domainService =>
                {
                    // Guid.Empty is passed as the item id because a new item has none yet, so any
                    // stored item that already uses this code counts as a duplicate.
                    bool indexCodeExists = domainService.ItemIndexCodeExist(Guid.Empty, indexCode);
                    if (indexCodeExists) AddError("IndexCode", "索引码已存在");
                }
                );
            // The notification is raised here and again in the setter after the value is stored.
            // The second one carries the final value and its errors.
            NotifyPropertyChanged("IndexCode");
            SaveCommand.RaiseCanExecuteChanged();
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false means the region never reuses the view that is already showing for a
            // new navigation request. Save&Next relies on this to get a fresh form.
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        /// <summary>
        /// From the item list the form starts empty. From Save&amp;Next the navigation carries Unit,
        /// ProduceDepartment, Price, CostPrice, ItemCatelogId and IndexCode; a code that is not a
        /// whole number leaves the new code empty.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Catalogs are loaded before ItemCatelogId is assigned below, so the prefilled id can
            // match an entry in the freshly filled list.
            GetAllItemCatelog();
            // Only Save&Next sends IndexCode, so a navigation from the list stops here with the
            // defaults.
            if (navigationContext.Parameters["IndexCode"] == null) return;
            Unit = navigationContext.Parameters["Unit"];
            ProduceDepartment = navigationContext.Parameters["ProduceDepartment"];
            // decimal.Parse and Guid.Parse throw on missing or malformed text. SaveNextClick
            // always supplies every key, so the values it sends parse.
            Price = decimal.Parse(navigationContext.Parameters["Price"]);
            CostPrice = decimal.Parse(navigationContext.Parameters["CostPrice"]);
            ItemCatelogId = Guid.Parse(navigationContext.Parameters["ItemCatelogId"]);
            long lastIndexCode;
            if (long.TryParse(navigationContext.Parameters["IndexCode"], out lastIndexCode))
                IndexCode = (lastIndexCode + 1).ToString();
        }
    }
}
