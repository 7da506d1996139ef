/*
 * Drives order entry for a single transaction. On navigation it loads item catalogues, items and
 * order cues, taking each from the Enterprise Library cache when present and otherwise from the
 * domain service, and it also loads the transaction's unconfirmed items. Typed text filters
 * ItemDisplay, and the same text can act as a command key for back, confirm, add or remove; any
 * other key loads the current item into the editable fields. Each add or remove sends a domain
 * command through DoaminServiceAgencyFactory and then mirrors the change in TransactionItems under
 * the same TransactionItemId. TransactionId and BackUrl are set only in OnNavigatedTo, so it must
 * run before any command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Events;
using SOLRETOR.Framework.WPF.Shell.Infrastructure;
using Microsoft.Practices.Prism.Regions;
using SOLRETOR.Framework.WPF.Shell.Infrastructure.Module;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using SOLRETOR.Restaurant.ReadModel.Entities;
using SOLRETOR.Restaurant.Command.Transaction;
using System.Collections.ObjectModel;
using SOLRETOR.Restaurant.DomainService.Interface;
using SOLRETOR.Restaurant.WPF.FrontDesk.Model;
using SOLRETOR.Restaurant.WPF.FrontDesk.Events;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.Prism;

namespace SOLRETOR.Restaurant.WPF.FrontDesk.ViewModels
{
    /// <summary>
    /// NonShared creation means MEF builds a new instance for every import. Together with KeepAlive
    /// and IsNavigationTarget returning false, every navigation to this view gets fresh state.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class OrderViewModel : ViewModelBase, INavigationAware, IRegionMemberLifetime
    {
        /// <summary>
        /// Each command wraps a private handler of the same purpose; the bindings are set up in the
        /// constructor.
        /// </summary>
        public ICommand CommandTextChangedCommand { get; private set; }
        public ICommand CommandExecuteCommand { get; private set; }
        public ICommand AddTransactionItemExecuteCommand { get; private set; }
        public ICommand PriceEnteredCommand { get; private set; }
        public ICommand ItemCatelogSelectionChangedCommand { get; private set; }
        public ICommand AdjustTransItemTypeCommand { get; private set; }
        public ICommand AdjustOrderCueCommand { get; private set; }
        public ICommand AdjustPrepareTypeCommand { get; private set; }

        /// <summary>
        /// Toggle lists whose int keys become the TransItemType and PrepareType values of the
        /// OrderItem command; AdjustTransItemType and AdjustPrepareType flip between key 0 and key
        /// 1.
        /// </summary>
        public ObservableCollection<KeyValuePair<int, string>> TransItemTypeList { get; set; }
        public ObservableCollection<OrderCue> OrderCueList { get; set; }
        public ObservableCollection<KeyValuePair<int, string>> PrepareTypeList { get; set; }

        /// <summary>
        /// The item currently loaded into the editable fields; ShowOrderItemInfo sets it and
        /// AddTransactionItemClick reads it.
        /// </summary>
        public Item Item { get; set; }
        /// <summary>
        /// Backing fields for the bound properties below. Each setter raises PropertyChanged on
        /// every assignment, even when the value is unchanged.
        /// </summary>
        private string _commandText;
        private decimal _quantity;
        private KeyValuePair<int, string> _transItemType;
        private string _itemTitle;
        private string _unit;
        private decimal _price;
        private bool _disableEditPrice;
        private bool _enabled;
        private OrderCue _orderCue;
        private KeyValuePair<int, string> _prepareType;

        public decimal Quantity
        {
            get { return _quantity; }
            set
            {
                _quantity = value;
                NotifyPropertyChanged("Quantity");
            }
        }

        public KeyValuePair<int, string> TransItemType
        {
            get { return _transItemType; }
            set
            {
                _transItemType = value;
                NotifyPropertyChanged("TransItemType");
            }
        }

        public KeyValuePair<int, string> PrepareType
        {
            get { return _prepareType; }
            set
            {
                _prepareType = value;
                NotifyPropertyChanged("PrepareType");
            }
        }

        public OrderCue OrderCue
        {
            get { return _orderCue; }
            set
            {                
                _orderCue = value;
                NotifyPropertyChanged("OrderCue");
            }
        }

        public string ItemTitle
        {
            get { return _itemTitle; }
            set
            {
                _itemTitle = value;
                NotifyPropertyChanged("ItemTitle");
            }
        }

        public string Unit
        {
            get { return _unit; }
            set
            {
                _unit = value;
                NotifyPropertyChanged("Unit");
            }
        }

        public decimal Price
        {
            get { return _price; }
            set
            {
                _price = value;
                NotifyPropertyChanged("Price");
            }
        }

        public bool DisableEditPrice
        {
            get { return _disableEditPrice; }
            set
            {
                _disableEditPrice = value;
                NotifyPropertyChanged("DisableEditPrice");
            }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                NotifyPropertyChanged("Enabled");
            }
        }

        public string CommandText
        {
            get { return _commandText; }
            set
            {
                _commandText = value;
                NotifyPropertyChanged("CommandText");
            }
        }

        /// <summary>
        /// ShowOrderItemInfo prefers SelectedItem over the first displayed item. SelectedTransItem
        /// holds the row chosen for removal and is cleared once removal succeeds.
        /// </summary>
        public Item SelectedItem { get; set; }
        public OrderedTransItemModel SelectedTransItem { get; set; }

        /// <summary>
        /// The handler gets the name of the field to focus ("Quantity", "Price" or "commandText")
        /// as its sender, with null arguments.
        /// </summary>
        public event EventHandler SetFocusEvent;

        /// <summary>
        /// Items holds the full item list; ItemDisplay is the filtered subset that gets shown and
        /// is refilled in place by FilterItem.
        /// </summary>
        public ObservableCollection<Item> ItemDisplay { get; set; }
        public ObservableCollection<Item> Items { get; set; }
        public ObservableCollection<OrderedTransItemModel> TransactionItems { get; set; }
        public ObservableCollection<ItemCatelog> ItemCatelogs { get; set; }
        public Guid TransactionId { get; set; }
        /// <summary>
        /// Relative URI taken from the "backurl" navigation parameter; BackClick appends the
        /// transaction id to it.
        /// </summary>
        private string BackUrl { get; set; }

        private IEventAggregator eventAggregator;
        private ICacheManager cacheManager;
        /// <summary>
        /// Services come from ServiceLocator instead of constructor injection. The defaults set
        /// here are PrepareType key 0, quantity 1, fields disabled and price locked.
        /// </summary>
        public OrderViewModel()
        {
            this.eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            this.cacheManager = ServiceLocator.Current.GetInstance<ICacheManager>();
            this.CommandTextChangedCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<string>(CommandTextChanged);
            this.CommandExecuteCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<string>(CommandExecute);
            this.AddTransactionItemExecuteCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<object>(AddTransactionItemClick);
            this.PriceEnteredCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<object>(PriceEntered);
            this.ItemCatelogSelectionChangedCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<ItemCatelog>(ItemCatelogSelectionChanged);
            this.AdjustTransItemTypeCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<object>(AdjustTransItemType);
            this.AdjustOrderCueCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<object>(AdjustOrderCue);
            this.AdjustPrepareTypeCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand<object>(AdjustPrepareType);

            this.Items = new ObservableCollection<Item>();
            this.TransactionItems = new ObservableCollection<OrderedTransItemModel>();
            this.ItemDisplay = new ObservableCollection<Item>();
            this.ItemCatelogs = new ObservableCollection<ItemCatelog>();
            this.TransItemTypeList = new ObservableCollection<KeyValuePair<int, string>>();
            this.TransItemTypeList.Add(new KeyValuePair<int, string>(0, "点单"));
            this.TransItemTypeList.Add(new KeyValuePair<int, string>(1, "赠单"));
            this.PrepareTypeList = new ObservableCollection<KeyValuePair<int, string>>();
            this.PrepareTypeList.Add(new KeyValuePair<int, string>(0, "即起"));
            this.PrepareTypeList.Add(new KeyValuePair<int, string>(1, "叫起"));
            this.PrepareType = this.PrepareTypeList[0];
            this.Quantity = 1;
            this.OrderCueList = new ObservableCollection<OrderCue>();
            this.Enabled = false;
            this.DisableEditPrice = true;
        }


        /// <summary>
        /// Picks the item in this order: SelectedItem, then the first displayed item, then none. It
        /// then fills or resets the edit fields. A fixed-price item shows its catalogue price, or 0
        /// if that is null, and focuses Quantity. An overridable item starts at price 0 with the
        /// price unlocked and focuses Price; PriceEntered then moves focus on to Quantity.
        /// </summary>
        public void ShowOrderItemInfo()
        {
            if(this.SelectedItem!=null)
            {
                Item=this.SelectedItem;
            }
            else if(this.ItemDisplay.Count > 0)
            {
                Item=this.ItemDisplay.First();
            }
            else
            {
                Item=null;               
            }
            
            if(Item!=null)
            {
                this.Enabled = true;
                this.ItemTitle = Item.Title;
                this.Unit = Item.Unit;
                this.TransItemType = this.TransItemTypeList.First();
                if (!Item.CanOverridePrice)
                {
                    this.DisableEditPrice = true;
                    this.Price = Item.Price.GetValueOrDefault();
                    this.SetFocusEvent("Quantity", null);
                }
                else
                {
                    this.DisableEditPrice = false;
                    this.Price = 0;
                    this.SetFocusEvent("Price", null);
                }
            }
            else
            {
                // With no item the fields return to their blank defaults, so adding is impossible
                // until an item is found.
                this.Enabled = false;
                this.Price = 0;
                this.ItemTitle = "";
                this.TransItemType = this.TransItemTypeList.First();
                this.Quantity = 1;
                this.Unit = "";
                this.DisableEditPrice = true;
           }
        }
        private void AdjustTransItemType(object e)
        {
            if (TransItemType.Key == 0)
                TransItemType = TransItemTypeList.First(g => g.Key == 1);
            else
                TransItemType = TransItemTypeList.First();
        }
        /// <summary>
        /// Cycles through OrderCueList and wraps around. With 3 cues and the current one at index
        /// 2, 2+1 &lt; 3 fails, so the index goes back to 0. A cue not in the list gives IndexOf
        /// -1, so the next index is 0.
        /// </summary>
        private void AdjustOrderCue(object e)
        {
            var index = OrderCueList.IndexOf(OrderCue);
            if (index + 1 < OrderCueList.Count)
            {
                index += 1;
            }
            else
            {
                index = 0;
            }
            OrderCue = OrderCueList[index];
        }
        private void AdjustPrepareType(object e)
        {
            if (PrepareType.Key == 0)
                PrepareType = PrepareTypeList.First(g => g.Key == 1);
            else
                PrepareType = PrepareTypeList.First();
        }

        private void PriceEntered(object e)
        {
            SetFocusEvent("Quantity", null);
        }

        /// <summary>
        /// Resets the entry fields after an add. OrderCueList.First() depends on the list being
        /// non-empty, which GetOrderCue ensures by inserting a blank cue.
        /// </summary>
        private void DoClear()
        {
            this.Enabled = false;            
            this.CommandText = "";
            this.ItemTitle = "";
            this.Price = 0;
            this.DisableEditPrice = true;
            this.Quantity = 1;
            this.Unit = "";
            TransItemType = TransItemTypeList.First();
            OrderCue = OrderCueList.First();
            PrepareType = PrepareTypeList.First();
        }

        /// <summary>
        /// Title and unit are taken from Item itself, not from the ItemTitle and Unit fields.
        /// DoClear runs only after AddTransactionItem returns.
        /// </summary>
        private void AddTransactionItemClick(object e)
        {
            if (Item != null)
            {
                this.SetFocusEvent("commandText", null);
                AddTransactionItem(Item.ItemId, Quantity, TransItemType, Price, Item.Title, Item.Unit, OrderCue.Cue, PrepareType);
                DoClear();
            }
        }

        /// <summary>
        /// cmd is created outside the lambda so the TransactionItemId generated inside can be
        /// reused for the local row. RemoveTransItemClick later sends that same id in RemoveItem.
        /// The row is added to TransactionItems only after UsingFactory returns.
        /// </summary>
        private void AddTransactionItem(Guid itemId, decimal quantity, KeyValuePair<int, string> transItemType, decimal price, string title, string unit, string orderCue, KeyValuePair<int, string> prepareType)
        {
            var cmd = new OrderItem();
            DoaminServiceAgencyFactory.UsingFactory(domainService =>
            {
                cmd.TransactionId = TransactionId;
                cmd.TransactionItemId = Guid.NewGuid();
                cmd.ItemId = itemId;
                cmd.Quantity = quantity;
                cmd.TransItemType = transItemType.Key;
                cmd.Price = price;
                cmd.OrderCue = orderCue;
                cmd.PrepareType = prepareType.Key;

                domainService.ExecuteOrderItemCmd(cmd);
            });
            var transItem = new OrderedTransItemModel
            {
                TransactionId = TransactionId,
                ItemId = cmd.ItemId,
                TransactionItemId = cmd.TransactionItemId,
                Quantity = quantity,
                Price = price,
                ItemTitle = title,
                Unit = unit,
                OrderCue = orderCue,
                TransItemTypeId = transItemType.Key,
                TransItemType = transItemType.Value,
                PrepareType = prepareType.Key,
                PrepareTypeTitle = prepareType.Value
            };
            TransactionItems.Add(transItem);
        }

        private void ItemCatelogSelectionChanged(ItemCatelog itemCatelog)
        {
            // Shows only the items whose ItemCatelogId matches the chosen catalogue. Typing text
            // filters across all items again.
            FilterItem(Items.Where(g => g.ItemCatelogId == itemCatelog.ItemCatelogId).ToList());
        }

        /// <summary>
        /// The key is trimmed and upper-cased, so " d " and "D" both add the current item. Any
        /// other text, including an ordinary search term, loads the current match through
        /// ShowOrderItemInfo.
        /// </summary>
        private void CommandExecute(string commandKey)
        {
            switch (commandKey.Trim().ToUpper())
            {
                case "F":
                    BackClick(null);
                    break;
                case "L":
                    ConfirmOrderClick();
                    break;
                case "D":
                    AddTransactionItemClick(null);
                    break;
                case "S":
                    RemoveTransItemClick(null);
                    break;
                default:
                    ShowOrderItemInfo();
                    break;
            }
        }


        /// <summary>
        /// An item matches if its ShortCut contains the text anywhere or its IndexCode starts with
        /// it. For example, "ab" matches IndexCode "abc" but not "cab". Empty text matches every
        /// item, since Contains("") is true.
        /// </summary>
        private void CommandTextChanged(string commandText)
        {
            FilterItem(Items.Where(g =>
                g.ShortCut.Contains(commandText)
                ||
                g.IndexCode.StartsWith(commandText)
            ).ToList());
        }

        /// <summary>
        /// Navigates the content region back to BackUrl with a transid query added, so the previous
        /// view can reload the same transaction.
        /// </summary>
        private void BackClick(object e)
        {
            var parameters = new UriQuery();
            parameters.Add("transid", this.TransactionId.ToString());
            eventAggregator.GetEvent<RequestNavigateEvent>().Publish(new RequestNavigateEventContext(
                SOLRETORRegionType.ContentRegion,
                ModuleInfo.ModuleId,
                new Uri(BackUrl + parameters.ToString(), UriKind.Relative)));
        }

        /// <summary>
        /// Confirms the whole transaction through the domain service and then leaves the screen by
        /// the same path as the back key.
        /// </summary>
        private void ConfirmOrderClick()
        {
            DoaminServiceAgencyFactory.UsingFactory(domainService =>
            {
                var cmd=new ConfirmOrder();
                cmd.TransactionId = TransactionId;
                domainService.ExecuteConfirmOrderCmd(cmd);
            });
            BackClick(null);
        }

        /// <summary>
        /// Opens a lookup dialog over TransactionItems. titlePath and theaderTitle are matched by
        /// index, pairing each bound property with its column header. The callback stores the first
        /// chosen row in SelectedTransItem.
        /// </summary>
        private void RemoveTransItemCommandProcess()
        {
            var titlePath = new List<string>();
            var theaderTitle = new List<string>();
            titlePath.Add("ItemTitle");
            theaderTitle.Add("品名");
            titlePath.Add("Price");
            theaderTitle.Add("单价");
            titlePath.Add("Quantity");
            theaderTitle.Add("数量");
            titlePath.Add("Unit");
            theaderTitle.Add("单位");
            eventAggregator.GetEvent<ShowLookUpDialogViewEvent>().Publish(
                        new ShowLookUpDialogViewHandler(this.TransactionItems
                                    , theaderTitle
                                    , titlePath
                                    , false
                                    , 390
                                    , "请选择菜品"
                                    , (r, selectedItems) =>
                                    {
                                        // True only when the dialog result is true; a false or
                                        // null result leaves SelectedTransItem unchanged.
                                        if (r.GetValueOrDefault() && r.HasValue)
                                        {
                                            SelectedTransItem = (OrderedTransItemModel)selectedItems.First();
                                        }
                                    }));
        }


        /// <summary>
        /// If nothing is selected, the lookup dialog is opened first. The second check removes an
        /// item only if SelectedTransItem has been set by that point. The server command goes
        /// first, then the local row is removed and the selection cleared, so the next removal asks
        /// again.
        /// </summary>
        private void RemoveTransItemClick(object e)
        {
            if (SelectedTransItem == null)
            {
                RemoveTransItemCommandProcess();
            }
            if (SelectedTransItem != null)
            {
                DoaminServiceAgencyFactory.UsingFactory(domainService =>
                {
                    var cmd = new RemoveItem();
                    cmd.TransactionId = TransactionId;
                    cmd.TransactionItemId = SelectedTransItem.TransactionItemId;
                    domainService.ExecuteRemoveTransItemCmd(cmd);
                    TransactionItems.Remove(SelectedTransItem);
                    SelectedTransItem = null;
                });
            }
        }

        /// <summary>
        /// Clears and refills the existing ItemDisplay instance instead of replacing it, so
        /// bindings receive collection-change notifications without a property change.
        /// </summary>
        private void FilterItem(List<Item> items)
        {
            ItemDisplay.Clear();
            foreach (var item in items)
            {
                ItemDisplay.Add(item);
            }
        }

        /// <summary>
        /// On a cache hit the cached collection replaces ItemCatelogs, and PropertyChanged rebinds
        /// the view. On a miss the instance's own collection is filled from the service and then
        /// stored under the key.
        /// </summary>
        private void GetItemCatelog()
        {
            if (cacheManager.Contains("SOLRETOR.Restaurant.WPF.FrontDesk.ItemCatelog"))
            {

                ItemCatelogs = (ObservableCollection<ItemCatelog>)cacheManager.GetData("SOLRETOR.Restaurant.WPF.FrontDesk.ItemCatelog");
                NotifyPropertyChanged("ItemCatelogs");
            }
            else
            {
                DoaminServiceAgencyFactory.UsingFactory(domainService =>
                {
                    var itemCatelogs = domainService.GetAllItemCatelog();
                    this.ItemCatelogs.Clear();
                    foreach (var itemCatelog in itemCatelogs)
                    {
                        this.ItemCatelogs.Add(itemCatelog);
                    }
                });
                cacheManager.Add("SOLRETOR.Restaurant.WPF.FrontDesk.ItemCatelog", ItemCatelogs);
            }
        }


        /// <summary>
        /// Follows the same cache pattern as GetItemCatelog and then selects the first cue in both
        /// branches.
        /// </summary>
        private void GetOrderCue()
        {
            if(cacheManager.Contains("SOLRETOR.Restaurant.WPF.FrontDesk.OrderCue"))
            {
                OrderCueList = (ObservableCollection<OrderCue>)cacheManager.GetData("SOLRETOR.Restaurant.WPF.FrontDesk.OrderCue");                
                NotifyPropertyChanged("OrderCueList");
            }
            else
            {
                DoaminServiceAgencyFactory.UsingFactory(domainService =>
                {
                    var orderCues = domainService.GetAllOrderCue();
                    this.OrderCueList.Clear();

                    // A blank cue with Guid.Empty goes first, so the default selection is "no cue"
                    // and the list is never empty, even when the service returns no cues. The
                    // cached list keeps this entry.
                    this.OrderCueList.Add(new OrderCue { OrderCueId = Guid.Empty, Cue = "" });

                    foreach (var orderCue in orderCues)
                    {
                        this.OrderCueList.Add(orderCue);
                    }
                });
                cacheManager.Add("SOLRETOR.Restaurant.WPF.FrontDesk.OrderCue", OrderCueList);
            }                      
            OrderCue = OrderCueList.First();
        }
        
        /// <summary>
        /// Items is replaced from the cache without a PropertyChanged event, because only
        /// ItemDisplay is shown and it gets filled at the end.
        /// </summary>
        private void GetItem()
        {
            //判断缓存是否存在，存在则使用缓存，不存在则执行以下操作            
            if (cacheManager.Contains("SOLRETOR.Restaurant.WPF.FrontDesk.Item"))
            {
                Items = (ObservableCollection<Item>)cacheManager.GetData("SOLRETOR.Restaurant.WPF.FrontDesk.Item");
            }
            else
            {
                DoaminServiceAgencyFactory.UsingFactory(domainService =>
                {
                    var items = domainService.GetAllItem();
                    this.Items.Clear();
                    // ItemDisplay is cleared here only when loading from the service, before it
                    // gets filled with every item.
                    this.ItemDisplay.Clear();
                    foreach (var item in items)
                    {
                        this.Items.Add(item);
                    }
                });
                //添加到缓存
                cacheManager.Add("SOLRETOR.Restaurant.WPF.FrontDesk.Item", Items);
            }
            ItemDisplay.AddRange(Items);
        }

        /// <summary>
        /// Reloads the items already ordered but not yet confirmed for this transaction, wrapping
        /// each in OrderedTransItemModel, so reopening the screen shows pending rows.
        /// </summary>
        private void GetTransactionItemNotConfirmed()
        {
            DoaminServiceAgencyFactory.UsingFactory(domainService =>
            {
                var items = domainService.GetTransactionItemNotConfirmedByTransId(TransactionId);
                this.TransactionItems.Clear();
                foreach (var item in items)
                {
                    this.TransactionItems.Add(new OrderedTransItemModel(item));
                }
            });
        }

        #region INavigationAware
        /// <summary>
        /// Returning false stops Prism from reusing an existing instance, so each navigation
        /// request creates a new view model.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            
        }

        /// <summary>
        /// "transid" must be a valid Guid string, since Guid.Parse throws on null or malformed
        /// text. The loads run in order: GetOrderCue sets the OrderCue that AddTransactionItemClick
        /// and DoClear depend on, and the pending items need TransactionId set first.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {                       
            TransactionId = Guid.Parse(navigationContext.Parameters["transid"]);
            BackUrl = navigationContext.Parameters["backurl"];            
            //数据初始化
            GetItemCatelog();
            GetItem();
            GetOrderCue();
            GetTransactionItemNotConfirmed();
        }
        #endregion

        #region IRegionMemberLifetime

        /// <summary>
        /// False lets Prism remove this view from the region once it is deactivated, instead of
        /// keeping it alive.
        /// </summary>
        public bool KeepAlive
        {
            get { return false; }
        }
        #endregion
    }
}
