/*
 * Backs the form that edits one stored item. OnNavigatedTo marks the form busy, reloads the
 * catalog list, parses the "id" navigation parameter and loads that item. GetItemById keeps the
 * loaded Item in a field and copies its values through the same validating setters the new-item
 * form uses. That field's ItemId is later used both to exclude the item from its own index code
 * uniqueness check and to target the UpdateItem command that SaveClick sends before it returns to
 * the item list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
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

namespace SOLRETOR.Restaurant.WPF.ItemManagement.ViewModels
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export]
    public class EditItemViewModel : ViewModelBase, INavigationAware
    {


        /// <summary>
        /// The IsBusy property below hides the base member with its own field. OnNavigatedTo sets
        /// it to true, and GetItemById sets it back to false when loading ends.
        /// </summary>
        private bool _isBusy = false;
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
                if (string.IsNullOrEmpty(value))
                {
                    AddError("Title", "必填");

                }
                _title = value;
                // Unlike the new-item form, ShortCut is regenerated here with no emptiness check,
                // for every assigned title.
                ShortCut = ConvertToPinYin.Convert(_title);
                NotifyPropertyChanged("Title");
                SaveCommand.RaiseCanExecuteChanged();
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
                if (value == Guid.Empty)
                {
                    AddError("ItemCatelogId", "必填");

                }
                _itemCatelogId = value;
                NotifyPropertyChanged("ItemCatelogId");
                SaveCommand.RaiseCanExecuteChanged();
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
                // Same 1 to 10 character rule on the trimmed code as the new-item form. Uniqueness
                // is checked only when the length passes.
                if (value.Trim().Length > 10 || value.Trim().Length == 0)
                {
                    AddError("IndexCode", "索引码必须为10字以内");
                }
                else
                {
                    // This runs a domain lookup each time the code is set, including when
                    // GetItemById fills the form and again in CanSave.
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

        public DelegateCommand<object> CancelCommand { get; set; }

        /// <summary>
        /// Null until GetItemById finds an item. SaveClick reads item.ItemId, so saving depends on
        /// a successful load.
        /// </summary>
        Item item;
        /// <summary>
        /// Resolved from the service locator as fields are initialized, so the locator must be
        /// ready before construction.
        /// </summary>
        IEventAggregator eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

        [ImportingConstructor]
        public EditItemViewModel()
        {
            // The commands are created first because the Title, ItemCatelogId and IndexCode
            // setters call SaveCommand.RaiseCanExecuteChanged.
            SaveCommand = new DelegateCommand<object>(this.SaveClick);
            CancelCommand = new DelegateCommand<object>(this.CancelClick);
            ItemCatelogs = new ObservableCollection<ItemCatelog>();
        }

        /// <summary>
        /// Re-runs the validating setters to rebuild errors before HasErrors is read. The IndexCode
        /// step queries the domain service again. The shortcut the Title setter regenerates is put
        /// back, so a stored or edited shortcut is kept.
        /// </summary>
        private bool CanSave()
        {
            string shortCut = _shortCut;
            Title = _title;
            ShortCut = shortCut;
            ItemCatelogId = _itemCatelogId;
            IndexCode = _indexCode;

            // Any error left after the setters re-run, such as a blank title, an empty catalog id
            // or a duplicate index code, stops the save.
            if (HasErrors) return false;
            return true;
        }

        /// <summary>
        /// UpdateItem is built without an ItemId. SaveClick fills that in from the loaded item.
        /// </summary>
        private UpdateItem GetCommand()
        {
            return new UpdateItem()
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
        /// Only the fields on the form are sent. Unlike the new-item form, this method does not
        /// touch IsBusy.
        /// </summary>
        private void SaveClick(object e)
        {
            if (CanSave())
            {
                DoaminServiceAgencyFactory.UsingFactory(
                     domainService =>
                     {
                         UpdateItem cmd = GetCommand();
                         // The id comes from the item loaded on navigation, not from anything the
                         // user can edit.
                         cmd.ItemId = item.ItemId;
                         domainService.ExecuteUpdateItemCmd(cmd);
                         // Return to the list is published only after ExecuteUpdateItemCmd returns
                         // inside the callback.
                         eventAggregator.GetEvent<RequestNavigateEvent>().Publish(new RequestNavigateEventContext(SOLRETORRegionType.MainRegion, ModuleInfo.ModuleId, new Uri("SOLRETOR.Restaurant.WPF.ItemManagement.ItemListView", UriKind.Relative), null));
                     }
                     );

            }
        }

        private void CancelClick(object e)
        {

            // Leaves without saving, so the edits are dropped.
            eventAggregator.GetEvent<RequestNavigateEvent>().Publish(new RequestNavigateEventContext(SOLRETORRegionType.MainRegion, ModuleInfo.ModuleId, new Uri("SOLRETOR.Restaurant.WPF.ItemManagement.ItemListView", UriKind.Relative), null));
        }

        /// <summary>
        /// When the service returns null, every field keeps its current value and item stays null.
        /// </summary>
        private void GetItemById(Guid id)
        {
            DoaminServiceAgencyFactory.UsingFactory(
                domainService =>
                {
                    Item temp = domainService.GetItemById(id);
                    if (temp != null)
                    {
                        // Item is assigned before IndexCode below, so the uniqueness check already
                        // passes this item's id and the item's own code is not reported as a
                        // duplicate.
                        item = temp;
                        Title = item.Title;
                        ItemCatelogId = item.ItemCatelogId;
                        Enabled = item.Enabled;
                        // A price or cost price that is missing on the stored item shows as 0. For
                        // example, a null Price becomes 0m.
                        CostPrice = item.CostPrice ?? 0;
                        Price = item.Price ?? 0;
                        Unit = item.Unit;
                        ProduceDepartment = item.ProduceDepartment;
                        CanOverridePrice = item.CanOverridePrice;
                        IndexCode = item.IndexCode;
                        // ShortCut is set after Title, so the stored shortcut replaces the one the
                        // Title setter generated.
                        ShortCut = item.ShortCut;
                    }

                }
                );
            // Runs after the load whether or not an item was found. This ends the busy state that
            // OnNavigatedTo started.
            IsBusy = false;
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
            // ItemCatelogId is assigned again after the list is rebuilt so the selection binds to
            // the new entries. This happens only once an item is loaded.
            if (item != null)
                ItemCatelogId = item.ItemCatelogId;
        }

        private void ValidateIndexCodeUnique(string indexCode)
        {
            DoaminServiceAgencyFactory.UsingFactory(
                domainService =>
                {
                    // Passing this item's own id keeps its current code from counting as a
                    // duplicate. With no item loaded, any stored match counts.
                    bool indexCodeExists = domainService.ItemIndexCodeExist(item == null ? Guid.Empty : item.ItemId, indexCode);
                    if (indexCodeExists)
                        AddError("IndexCode", "索引码已存在");
                }
                );
            NotifyPropertyChanged("IndexCode");
            SaveCommand.RaiseCanExecuteChanged();
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false means the region does not reuse the view that is already showing, so
            // each request for a different item id gets its own view.
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            IsBusy = true;
            // Catalogs load first, while item is still null on a first navigation. GetItemById
            // then sets ItemCatelogId against the filled list.
            GetAllItemCatelog();
            // Guid.Parse throws when the "id" parameter is missing or is not a GUID, so the caller
            // must always pass one.
            Guid itemId = Guid.Parse(navigationContext.Parameters["id"]);
            GetItemById(itemId);
        }
    }
}
