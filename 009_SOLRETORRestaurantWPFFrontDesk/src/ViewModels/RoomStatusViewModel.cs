/*
 * Drives the front-desk room status screen. It loads room statuses and the floor list from the
 * domain service, then filters them into a display collection by floor and by status checkboxes.
 * Typed command letters become room actions: opening, ordering, paying, transferring, merging and
 * clearing. Most actions go through ChooseSelectRoom, which either uses the room already selected
 * or asks the user to pick one through the shared Lookup model, then runs the action as a
 * callback. Actions send commands to the domain service, reload room statuses, and move to other
 * views by publishing RequestNavigateEvent with a relative view URI that carries the transaction
 * id as a query. SetFocusEvent is raised with a control name as its sender so the view can move
 * keyboard focus between the command box, the lookup search box and the room list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using SOLRETOR.Framework.WPF.Shell.Infrastructure;
using SOLRETOR.Framework.WPF.Shell.Infrastructure.Model;
using SOLRETOR.Framework.WPF.Shell.Infrastructure.Module;
using SOLRETOR.Framework.WPF.Shell.Infrastructure.View;
using SOLRETOR.Restaurant.DomainService.Interface;
using SOLRETOR.Restaurant.ReadModel.Entities;
using SOLRETOR.Restaurant.WPF.FrontDesk.Events;
using SOLRETOR.Restaurant.WPF.FrontDesk.Model;
using SOLRETOR.Restaurant.WPF.FrontDesk.Util;
using SOLRETOR.Restaurant.WPF.FrontDesk.Views.RoomStatus;
using SOLRETOR.Framework.WPF.Shell.Infrastructure.Common;

namespace SOLRETOR.Restaurant.WPF.FrontDesk.ViewModels
{
    /// <summary>
    /// A single shared instance is exported. Because KeepAlive and IsNavigationTarget both return
    /// true, coming back to this screen reuses the same object, with its selection and filter
    /// flags, instead of building a new one.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class RoomStatusViewModel : ViewModelBase, INavigationAware, IRegionMemberLifetime
    {
        #region 字段
        /// <summary>
        /// Backing value for CommandText; its setter raises no change notification, so values only
        /// flow from the view into it.
        /// </summary>
        private string _commandText;

        private Floor _selectedFloor;
        private RoomStatusModel _selectedRoom;

        /// <summary>
        /// The five status filter flags start false. With all of them false, ReflashRoomStatus
        /// applies no status filter, so every room on the chosen floor is shown, enabled or not.
        /// </summary>
        private bool _showFree;
        private bool _showInUse;
        private bool _showClear;
        private bool _showReservered;
        private bool _showDisabled;
        private string _openRoomText;
        /// <summary>
        /// One lookup model is shared by every pick dialog on this screen. Each dialog method
        /// overwrites its GetData, HeaderMessage and SearchText before calling Show, so the view
        /// sees whichever configuration was written last.
        /// </summary>
        private LookupFormModel _lookup;

        /// <summary>
        /// Taken from the service locator in the constructor and used to publish navigation and
        /// open-room dialog events.
        /// </summary>
        private IEventAggregator eventAggregator;

        #endregion

        #region 绑定属性
        public LookupFormModel Lookup
        {
            get { return _lookup; }
            set
            {
                _lookup = value;
                NotifyPropertyChanged("Lookup");
            }
        }

        /// <summary>
        /// Bound to the command box; the string parameter is the typed command and is dispatched by
        /// CommandExecute.
        /// </summary>
        public ICommand CommandExecuteCommand { get; private set; }

        /// <summary>
        /// 通用命令行
        /// </summary>
        public string CommandText
        {
            get { return _commandText; }
            set { _commandText = value; }
        }

        /// <summary>
        /// 开台用语
        /// </summary>
        public string OpenRoomText
        {
            get { return _openRoomText; }
            set
            {
                _openRoomText = value;
                NotifyPropertyChanged("OpenRoomText");
            }
        }


        /// <summary>
        /// 所选择的区域
        /// </summary>
        public Floor SelectedFloor
        {
            get { return _selectedFloor; }
            set
            {
                _selectedFloor = value;
                NotifyPropertyChanged("SelectedFloor");
                // Changing the floor rebuilds RoomStatuesForDesplay at once; a floor whose FloorId
                // is Guid.Empty, such as the all-areas entry added by GetAllFloor, removes the
                // floor filter.
                ReflashRoomStatus();
            }
        }

        /// <summary>
        /// 选择的房台
        /// </summary>
        public RoomStatusModel SelectedRoom
        {
            get { return _selectedRoom; }
            set
            {
                _selectedRoom = value;
                // The button caption is updated before SelectedRoom itself is announced, so both
                // changes reach the view from the same assignment.
                SelectedRoomChanged();
                NotifyPropertyChanged("SelectedRoom");
            }
        }

        /// <summary>
        /// Each status checkbox setter refilters the display list immediately; these setters raise
        /// no property change of their own.
        /// </summary>
        public bool ShowFree
        {
            get { return _showFree; }
            set
            {
                _showFree = value;
                ReflashRoomStatus();
            }
        }

        public bool ShowInUse
        {
            get { return _showInUse; }
            set
            {
                _showInUse = value;
                ReflashRoomStatus();
            }
        }

        public bool ShowClear
        {
            get { return _showClear; }
            set
            {
                _showClear = value;
                ReflashRoomStatus();
            }
        }

        public bool ShowReservered
        {
            get { return _showReservered; }
            set
            {
                _showReservered = value;
                ReflashRoomStatus();
            }
        }

        /// <summary>
        /// When true this flag overrides the other four: only disabled rooms are shown and the
        /// status checkboxes are ignored.
        /// </summary>
        public bool ShowDisabled
        {
            get { return _showDisabled; }
            set
            {
                _showDisabled = value;
                ReflashRoomStatus();
            }
        }
        /// <summary>
        /// 房台列表数据
        /// </summary>
        public ObservableCollection<RoomStatusModel> RoomStatues { get; set; }

        /// <summary>
        /// 房台列表数据
        /// </summary>
        public ObservableCollection<RoomStatusModel> RoomStatuesForDesplay { get; set; }

        /// <summary>
        /// Floor choices for the area selector; GetAllFloor always puts the all-areas entry first.
        /// </summary>
        public ObservableCollection<Floor> Floors { get; set; }

        #endregion
        
        #region 构造函数
        /// <summary>
        /// Builds the collections and the command, fills the floor list and then loads room
        /// statuses by calling OnNavigatedTo directly, so the list is populated before any region
        /// navigation reaches this view.
        /// </summary>
        public RoomStatusViewModel()
        {
            eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

            RoomStatues = new ObservableCollection<RoomStatusModel>();
            RoomStatuesForDesplay = new ObservableCollection<RoomStatusModel>();
            CommandExecuteCommand = new DelegateCommand<string>(CommandExecute);

            Lookup = new LookupFormModel();

            // Default caption for the open button; SelectedRoomChanged replaces it according to
            // the selected room's status.
            OpenRoomText = "开台(K/F1)";
            Floors = new ObservableCollection<Floor>();
            GetAllFloor();
            OnNavigatedTo(null);
        }

        /// <summary>
        /// Reloads all room statuses from the domain service; the argument is not used.
        /// </summary>
        private void ReflashRoomStatusClick(object e)
        {
            GetAllRoomStatus();
        }

        private void CommandExecute(string commandKey)
        {
            // Commands are matched after trimming and upper-casing, so " k " and "K" both open a
            // room. Anything not listed is treated as a room shortcut; for example "A1" selects
            // the first displayed room whose shortcut starts with A1.
            switch (commandKey.Trim().ToUpper())
            {
                case "K":
                    // The string passed on is checked by OpenRoomClick: for a room in Clear state,
                    // K cancels the payment and reopens the bill, while any other value clears the
                    // room.
                    OpenRoomClick("K");
                    break;
                case "KM":
                    DoubleClickOnRoom();
                    break;
                case "S":
                    ReflashRoomStatusClick(null);
                    break;
                case "Z":
                    TransferRoomClick();
                    break;
                case "B":
                    MergeRoomClick();
                    break;
                case "Q":
                    ClearRoomClick();
                    break;
                case "D":
                    ShowOrderItemView();
                    break;
                case "J":
                    DoCashPaymentCommand();
                    break;
                case "G":
                    DoCashPaymentCommandForHeldTransation();
                    break;
                default:
                    //该方法可以响应用户输入房台快捷码
                    SelectRoom(commandKey.Trim().ToUpper());
                    break;
            }
        }




        //非聚合内部方法调用事件
        public event EventHandler SetFocusEvent;

        #endregion



        #region 房台服务操作

        #region 双击操作
        /// <summary>
        /// 双击操作
        /// 1. 空闲打开点菜界面
        /// 2. 占用打开对应账单界面
        /// </summary>
        public void DoubleClickOnRoom()
        {
            // The status given here only filters the pick list when no room is selected yet. The
            // callback then branches on the selected room's cached status: Free goes to
            // ShowOrderItemView, InUse goes to OpenRoomClick with KM, and any other status does
            // nothing. Because SelectedRoom is set by then, the ChooseSelectRoom calls inside
            // those methods run their callbacks directly, without a second dialog.
            ChooseSelectRoom("请选择要开台的房台", RoomStatusEnum.Free, () =>
            {
                // An empty RoomId is treated the same as no selection.
                if (null != SelectedRoom && SelectedRoom.RoomId != Guid.Empty)
                {
                    if (SelectedRoom.Status == RoomStatusEnum.Free)
                    {
                        //空闲则调出点菜界面
                        ShowOrderItemView();
                    }
                    else if (SelectedRoom.Status == RoomStatusEnum.InUse)
                    {
                        //被占用则直接打开账单界面
                        OpenRoomClick("KM");
                    }
                }
            });
        }




        #endregion

        #region 点菜操作
        /// <summary>
        /// 显示点菜界面
        /// </summary>
        public void ShowOrderItemView()
        {
            // Set inside the service callback to decide whether to publish the order navigation;
            // it stays false for rooms that the service reports as neither Free nor InUse.
            bool gotoOrderView = false;
            ChooseSelectRoom("请选择要点菜的房台", RoomStatusEnum.InUse, () =>
            {
                if (null != SelectedRoom && SelectedRoom.RoomId != Guid.Empty)
                {
                    // Only Free and InUse rooms continue. The status is then read again from the
                    // service, because the model's copy is only updated when GetAllRoomStatus
                    // runs.
                    if (SelectedRoom.Status == RoomStatusEnum.InUse || SelectedRoom.Status == RoomStatusEnum.Free)
                    {
                        DoaminServiceAgencyFactory.UsingFactory(domainService =>
                        {
                            //如果是空闲房台则做开台操作 
                            var rs = domainService.GetRoomStatusByRoomId(SelectedRoom.RoomId);
                            // A free room is opened with default guest data and its status is read
                            // again, so that rs carries the transaction id the open command
                            // created. Without the reread, the order view would receive no
                            // transaction id.
                            if (rs.Status == (int) RoomStatusEnum.Free)
                            {
                                //开台
                                ExecuteOpenTransactionCmd(rs.RoomId);
                                //Get The Right Trans Id
                                rs = domainService.GetRoomStatusByRoomId(SelectedRoom.RoomId);
                                gotoOrderView = true;
                            }
                            else if (rs.Status == (int) RoomStatusEnum.InUse)
                            {
                                //如果是占用房台直接进入点菜界面
                                gotoOrderView = true;
                            }

                            if (gotoOrderView)
                            {
                                //订阅导航消息到点菜界面
                                var uri = new UriQuery();
                                // The order view gets the transaction id plus a backurl naming
                                // this screen's view type.
                                uri.Add("transid", rs.TransactionId.ToString());
                                uri.Add("backurl", "SOLRETOR.Restaurant.WPF.FrontDesk.Views.RoomStatus.RoomStatusView");
                                // Navigation is requested through the event aggregator rather than
                                // directly. The URI is the view name followed by the query string
                                // built above, aimed at the main region of this module.
                                eventAggregator.GetEvent<RequestNavigateEvent>()
                                               .Publish(new RequestNavigateEventContext(SOLRETORRegionType.MainRegion,
                                                                                        ModuleInfo.ModuleId,
                                                                                        new Uri(
                                                                                            "SOLRETOR.Restaurant.WPF.FrontDesk.Views.OrderView" +
                                                                                            uri.ToString(),
                                                                                            UriKind.Relative)));
                            }
                        });
                    }
                }
            });
        }
        #endregion

        #region 结账操作
        /// <summary>
        /// 现金结账
        /// </summary>
        private void DoCashPaymentCommand()
        {
            // Only rooms in use can be paid. The list offered when nothing is selected shows InUse
            // rooms, and a selected room of any other status makes this command do nothing.
            ChooseSelectRoom("请选择要结账的房台", RoomStatusEnum.InUse, () =>
            {
                if (null != SelectedRoom && SelectedRoom.Status == RoomStatusEnum.InUse)
                {
                    //订阅导航到结账界面
                    var uri = new UriQuery();
                    // The cached TransactionId from the last reload is used; it is Guid.Empty when
                    // the room had no transaction.
                    uri.Add("transid", SelectedRoom.TransactionId.ToString());
                    uri.Add("backurl", "SOLRETOR.Restaurant.WPF.FrontDesk.Views.RoomStatus.RoomStatusView");
                    eventAggregator.GetEvent<RequestNavigateEvent>().Publish(
                        new RequestNavigateEventContext(SOLRETORRegionType.MainRegion, ModuleInfo.ModuleId,
                                                        new Uri(
                                                            "SOLRETOR.Restaurant.WPF.FrontDesk.Views.TransactionPaymentView" + uri.ToString(),
                                                            UriKind.Relative)));
                }
            });
        }

        private void DoCashPaymentCommandForHeldTransation()
        {
            // Lists held transactions instead of rooms. Each search in the dialog queries the
            // domain service with the typed text and fills a table whose first column is the
            // transaction id.
            Lookup.GetData = (searchdata) =>
            {
                var dt = new DataTable();
                dt.Columns.Add("ID");
                dt.Columns.Add("挂账人");
                dt.Columns.Add("账单号");
                dt.Columns.Add("挂账金额");
                dt.Columns.Add("电话");
                dt.Columns.Add("单位");
                dt.Columns.Add("备注");
                dt.Clear();

                DoaminServiceAgencyFactory.UsingFactory(domainService =>
                {
                    var trs = domainService.SearchTransactionsHeld(searchdata);
                    foreach (var tr in trs)
                    {
                        dt.Rows.Add(tr.TransactionId, tr.CustomerName, tr.SerialNumber, tr.TotalAmount, tr.CustomerPhone,
                                    tr.CustomerCompany, tr.Remark);
                    }
                });
                // The table is assigned after the service call returns, and the change is
                // announced so the dialog's grid rebinds.
                Lookup.DataSource = dt;
                NotifyPropertyChanged("Lookup");
            };
            Lookup.HeaderMessage = "请选则要结账的账单";
            Lookup.SearchText = "";
            Lookup.Show((r, selectedRows) =>
            {
                // Cancelling, or confirming with no row selected, leaves the screen as it is;
                // either way focus returns to the command box.
                if (r && selectedRows.Count > 0)
                {
                    DataRowView row = (DataRowView) selectedRows[0];
                    //订阅导航到结账界面
                    var uri = new UriQuery();
                    // Column 0 is the ID column added first, so it holds the held transaction's
                    // id.
                    uri.Add("transid", row[0].ToString());
                    uri.Add("backurl", "SOLRETOR.Restaurant.WPF.FrontDesk.Views.RoomStatus.RoomStatusView");
                    eventAggregator.GetEvent<RequestNavigateEvent>().Publish(
                        new RequestNavigateEventContext(SOLRETORRegionType.MainRegion, ModuleInfo.ModuleId,
                                                        new Uri(
                                                            "SOLRETOR.Restaurant.WPF.FrontDesk.Views.TransactionPaymentView" + uri.ToString(),
                                                            UriKind.Relative)));
                }
                NotifyPropertyChanged("Lookup");
                SetFocusEvent("commandText", null);
            });

            NotifyPropertyChanged("Lookup");
            // While the dialog is open, focus goes to its search box; the dialog's close callback
            // moves it back to the command box.
            SetFocusEvent("txtSearchKeyword", null);
        }


        #endregion

        #region 转台操作
        //转台
        private void TransferRoomClick()
        {
            // Transfer targets are all free rooms; the source is the selected room, or one picked
            // from the in-use list.
            ChooseSelectRoom("请选择要转移的房台", RoomStatusEnum.InUse, () =>
            {
                //选择空闲的房台
                var datasource = RoomStatues.Where(g => g.Status == RoomStatusEnum.Free);

                var message = "";
                // Nothing happens if no room was picked, since ChooseSelectRoom also runs this
                // callback when its dialog is confirmed with no row.
                if (null != SelectedRoom)
                {
                    message = "";
                    message = "转移房台 " + SelectedRoom.RoomTitle + " 到：";
                    ShowRoomLookupDialog(datasource, message, (r, selectedRoom) =>
                    {
                        if (r)
                        {
                            DoaminServiceAgencyFactory.UsingFactory(domainService =>
                            {
                                //执行转台
                                var cmd = new SOLRETOR.Restaurant.Command.Transaction.ChangeRoom();
                                // ChangeRoom moves the source room's transaction to the chosen
                                // free room; the full status list is then reloaded so both rooms
                                // show their new state.
                                cmd.TransactionId = SelectedRoom.TransactionId;
                                cmd.ChangeFromRoomId = SelectedRoom.RoomId;
                                cmd.ChangeToRoomId = selectedRoom.RoomId;
                                domainService.ExecuteChangeRoomCmd(cmd);
                                GetAllRoomStatus();
                            });
                        }
                    });
                }
            });
        }
        #endregion

        #region 合台操作
        //合台
        private void MergeRoomClick()
        {
            // Merge targets are the other in-use rooms. The Where is deferred, so the list is only
            // evaluated when the dialog asks for data, after SelectedRoom has been set by the
            // first pick.
            ChooseSelectRoom("请选择要合并的房台", RoomStatusEnum.InUse, () =>
            {
                //选择占用的房台
                var datasource =
                    RoomStatues.Where(g => g.Status == RoomStatusEnum.InUse && g.RoomId != SelectedRoom.RoomId);

                var message = "";
                if (null != SelectedRoom)
                {
                    message = "";
                    message = "合并房台 " + SelectedRoom.RoomTitle + " 到：";
                    ShowRoomLookupDialog(datasource, message, (r, selectedRoom) =>
                    {
                        if (r)
                        {
                            DoaminServiceAgencyFactory.UsingFactory(domainService =>
                            {
                                //执行合台
                                //暂时只能合台，不能做拆台处理
                                var cmd = new SOLRETOR.Restaurant.Command.Transaction.MergeTransaction();
                                // The selected room's transaction is merged into the target room's
                                // transaction; there is no reverse split here.
                                cmd.FromTransactionId = SelectedRoom.TransactionId;
                                cmd.ToTransactionId = selectedRoom.TransactionId;
                                domainService.ExecuteMergeTransactionCmd(cmd);
                                GetAllRoomStatus();
                            });
                        }
                    });
                }
            });
        }

        #endregion

        #region 清理房台操作
        //清理房台
        private void ClearRoomClick()
        {
            ChooseSelectRoom("请选择要清理的房台", RoomStatusEnum.Clear, () =>
            {
                // Clearing only applies to rooms in Clear state; CompleteTransaction finishes that
                // room's transaction, and the reload shows the room's resulting status.
                if (null != SelectedRoom && SelectedRoom.Status == RoomStatusEnum.Clear)
                {
                    DoaminServiceAgencyFactory.UsingFactory(domainService =>
                    {
                        var cmdComplete = new SOLRETOR.Restaurant.Command.Transaction.CompleteTransaction();
                        cmdComplete.TransactionId = SelectedRoom.TransactionId;
                        domainService.ExecuteCompleteTransactionCmd(cmdComplete);
                        GetAllRoomStatus();
                    });
                }
            });
        }

        #endregion
        #endregion

        #region 操作主方法
        //没办法确定焦点回去,因为很多窗口都可能需要点菜窗获得焦点
        private void ChooseSelectRoom(string message, RoomStatusEnum status, Action callback)
        {
            // With a room already selected, the callback runs at once whatever that room's status
            // is; the status only filters the pick list. Callbacks therefore recheck
            // SelectedRoom's status themselves.
            if (null == SelectedRoom)
            {
                //显示选择框
                //选择占用的房台
                Lookup.GetData = (searchdata) =>
                {
                    var dt = new DataTable();
                    dt.Columns.Add("房台名");
                    dt.Clear();

                    IEnumerable<RoomStatusModel> datasource;
                    // Search text matches room titles by prefix; an empty or blank search lists
                    // every room of the wanted status.
                    if (string.IsNullOrWhiteSpace(searchdata))
                    {
                        datasource = RoomStatues.Where(g => g.Status == status);
                    }
                    else
                    {
                        datasource = RoomStatues.Where(g => (g.Status == status && g.RoomTitle.StartsWith(searchdata)));
                    }

                    foreach (var v in datasource)
                    {
                        // Only titles go into the table, so the picked row is mapped back to a
                        // room by matching its title.
                        dt.Rows.Add(v.RoomTitle);
                    }
                    Lookup.DataSource = dt;
                    NotifyPropertyChanged("Lookup");
                };
                Lookup.HeaderMessage = message;
                Lookup.SearchText = "";
                Lookup.Show((r, selectedRows) =>
                {
                    if (r)
                    {
                        if (selectedRows.Count > 0)
                        {
                            DataRowView row = (DataRowView) selectedRows[0];
                            // If two rooms share a title, the first one in RoomStatues wins; if
                            // none match, SelectedRoom becomes null and the callback sees no room.
                            SelectedRoom = RoomStatues.Where(g => g.RoomTitle == row["房台名"] as string).FirstOrDefault();
                        }
                        // The callback runs on every confirm, even with no row picked, which is
                        // why callbacks check SelectedRoom for null; on cancel it is not called.
                        callback();
                    }
                    NotifyPropertyChanged("Lookup");
                    SetFocusEvent("commandText", null);
                });

                // The change notice makes the view show the newly configured dialog.
                NotifyPropertyChanged("Lookup");
                SetFocusEvent("txtSearchKeyword", null);
            }
            else
            {
                callback();
            }
        }

        //没办法确定焦点回去,因为很多窗口都可能需要点菜窗获得焦点
        private void ShowRoomLookupDialog(IEnumerable<RoomStatusModel> datasource, string message,
                                          Action<bool, RoomStatusModel> callback)
        {
            // Unlike ChooseSelectRoom, this dialog lists a given set of rooms and hands the picked
            // room to the callback instead of changing SelectedRoom.
            Lookup.GetData = (searchdata) =>
            {
                var dt = new DataTable();
                dt.Columns.Add("房台名");
                dt.Clear();

                IEnumerable<RoomStatusModel> datasource2;
                if (string.IsNullOrWhiteSpace(searchdata))
                {
                    // The sequence passed in is reused as it is, so a deferred query is evaluated
                    // again on each search against the current RoomStatues.
                    datasource2 = datasource;
                }
                else
                {
                    datasource2 = datasource.Where(g => g.RoomTitle.StartsWith(searchdata));
                }

                foreach (var v in datasource2)
                {
                    dt.Rows.Add(v.RoomTitle);
                }
                Lookup.DataSource = dt;
            };
            Lookup.HeaderMessage = message;
            Lookup.SearchText = "";
            Lookup.Show((r, selectedRows) =>
            {
                if (r)
                {
                    if (selectedRows.Count > 0)
                    {
                        DataRowView row = (DataRowView) selectedRows[0];
                        // The picked title is resolved against RoomStatues, the full list, not
                        // against the offered subset.
                        callback(r, RoomStatues.Where(g => g.RoomTitle == row["房台名"] as string).FirstOrDefault());
                    }
                    else
                    {
                        // A confirm without a row reports false; a cancel does not call the
                        // callback at all.
                        callback(false, null);
                    }
                }
                NotifyPropertyChanged("Lookup");
                SetFocusEvent("commandText", null);
            });

            NotifyPropertyChanged("Lookup");
            SetFocusEvent("txtSearchKeyword", null);
        }

        #endregion

        #region 开台操作
        private void OpenRoomClick(string cmd)
        {
            // Picks from free rooms when nothing is selected, then branches on the status read
            // fresh from the domain service rather than on the cached model.
            ChooseSelectRoom("请选择要开台的房台", RoomStatusEnum.Free, () =>
            {
                if (null != SelectedRoom && SelectedRoom.RoomId != Guid.Empty)
                {
                    DoaminServiceAgencyFactory.UsingFactory(domainService =>
                    {
                        var rs = domainService.GetRoomStatusByRoomId(SelectedRoom.RoomId);
                        // Free rooms first show the open-room details dialog; the transaction view
                        // is only reached if that dialog returns true.
                        if (rs.Status == (int) RoomStatusEnum.Free)
                        {
                            //先显示开台信息窗口，开台成功后进入挂单窗
                            ShowTransactionRoom(rs);
                        }
                        else if (rs.Status == (int) RoomStatusEnum.InUse)
                        {
                            //进入挂单
                            NavigateToTransactionView(rs.TransactionId.GetValueOrDefault(Guid.Empty));
                        }
                        else if (rs.Status == (int) RoomStatusEnum.Clear)
                        {
                            //如果选择结账则进入现金结账界面，否则清理房台
                            if (cmd == "K")
                            {
                                // For a room awaiting clearing, K first cancels the payment state
                                // of its transaction and then reopens that transaction's bill; any
                                // other command string clears the room instead.
                                CancelPaymentCommand(rs.TransactionId.GetValueOrDefault(Guid.Empty));
                                NavigateToTransactionView(rs.TransactionId.GetValueOrDefault(Guid.Empty));
                            }
                            else
                            {
                                ClearRoomClick();
                            }
                        }
                    });
                }
            });
        }

        /// <summary>
        /// 取消结账状态
        /// </summary>
        /// <param name="transactionId"></param>
        public void CancelPaymentCommand(Guid transactionId)
        {
            // Sends CancelPayment for the given transaction. No reload follows, so the room list
            // keeps its old status until the next refresh.
            DoaminServiceAgencyFactory.UsingFactory(domainService =>
            {
                var cmd = new SOLRETOR.Restaurant.Command.Transaction.CancelPayment();
                cmd.TransactionId = transactionId;
                domainService.ExecuteCancelPaymentCmd(cmd);
            });
        }

        /// <summary>
        /// 显示开台信息窗口
        /// </summary>
        /// <param name="rs"></param>
        private void ShowTransactionRoom(RoomStatus rs)
        {
            // The published handler carries the room id and title, plus a callback that receives a
            // nullable result and the guest and fee data entered in the dialog.
            eventAggregator.GetEvent<ShowTransactionRoomViewEvent>().Publish(
                new ShowTransactionRoomViewHandler(false, Guid.Empty, Guid.Empty, rs.RoomId, rs.RoomTitle, (r, callBack) =>
                {
                    // A null or false result means the dialog was cancelled, and nothing is
                    // opened.
                    if (r ?? false)
                    {
                        ExecuteOpenTransactionCmd(rs.RoomId, callBack.CustomerCompany, callBack.CustomerCount,
                                                  callBack.CustomerName, callBack.CustomerPhone, callBack.Remark,
                                                  callBack.RoomFeePlanId, callBack.RoomFeeType, callBack.ManualNumber);
                        DoaminServiceAgencyFactory.UsingFactory(domainService =>
                        {
                            // The status is read again after opening to obtain the new transaction
                            // id for navigation.
                            var rs2 = domainService.GetRoomStatusByRoomId(rs.RoomId);
                            NavigateToTransactionView(rs2.TransactionId.GetValueOrDefault(Guid.Empty));

                        }); 

                    }
                }));
        }

        /// <summary>
        /// 打开虚拟账单，并将账单指向指定的房台
        /// </summary>
        /// <param name="roomId"></param>
        private void ExecuteOpenTransactionCmd(Guid roomId)
        {
            // Opens with default guest data: one guest, empty text fields, no fee plan and fee
            // type 0.
            ExecuteOpenTransactionCmd(roomId, "", 1, "", "", "", Guid.Empty, 0, "");
        }


        /// <summary>
        /// Builds an OpenRoom command from the given guest and fee values and runs it through the
        /// domain service; callers read the room status afterwards to learn the new transaction id.
        /// </summary>
        private void ExecuteOpenTransactionCmd(Guid roomId, string customerCompany, int customerCount, string customerName,
                                               string customerPhone, string remark, Guid roomFeePlanId, int roomFeeType, string manualNumber)
        {
            DoaminServiceAgencyFactory.UsingFactory(domainService =>
            {
                //执行开台操作
                var cmd = new SOLRETOR.Restaurant.Command.Transaction.OpenRoom();
                cmd.RoomId = roomId;
                cmd.CustomerCompany = customerCompany;
                cmd.CustomerCount = customerCount;
                cmd.CustomerName = customerName;
                cmd.CustomerPhone = customerPhone;
                cmd.Remark = remark;
                cmd.RoomFeePlanId = roomFeePlanId;
                cmd.RoomFeeType = roomFeeType;
                cmd.ManualNumber = manualNumber;

                domainService.ExecuteOpenRoomCmd(cmd);
            });
        }

        #endregion

        #region 将界面导航到挂单界面
        /// <summary>
        /// 导航到挂单界面
        /// </summary>
        /// <param name="transactionId"></param>
        private void NavigateToTransactionView(Guid transactionId)
        {
            //订阅导航消息到挂单界面
            if (transactionId != Guid.Empty)
            {
                // The roomstatus value comes from SelectedRoom's cached status, not from the
                // status just read from the service; with an empty transaction id nothing is
                // published.
                var uri = new UriQuery();
                uri.Add("transid", transactionId.ToString());
                //传递虚拟账单和房台信息
                uri.Add("roomstatus", SelectedRoom.Status.ToString());
                eventAggregator.GetEvent<RequestNavigateEvent>()
                               .Publish(new RequestNavigateEventContext(SOLRETORRegionType.MainRegion,
                                                                        ModuleInfo.ModuleId,
                                                                        new Uri(
                                                                            "SOLRETOR.Restaurant.WPF.FrontDesk.Views.TransactionView" +
                                                                            uri.ToString(),
                                                                            UriKind.Relative)));
            }
        }
        #endregion

        #region 执行查询
        /// <summary>
        /// Chooses the open button caption from the selected room's status: one caption for InUse,
        /// another for Clear, and the default open caption for every other status or for no
        /// selection.
        /// </summary>
        private void SelectedRoomChanged()
        {
            if (null != _selectedRoom)
            {
                if (_selectedRoom.Status == RoomStatusEnum.InUse)
                {
                    OpenRoomText = "浏览账单(K/F1)";
                }
                else if (_selectedRoom.Status == RoomStatusEnum.Clear)
                {
                    OpenRoomText = "续单(K/F1)";
                }
                else
                {
                    OpenRoomText = "开台(K/F1)";
                }
            }
            else
            {
                OpenRoomText = "开台(K/F1)";
            }
        }
        /// <summary>
        /// Replaces RoomStatues with fresh models from the domain service and then rebuilds the
        /// display list; a room with no transaction gets Guid.Empty as its TransactionId.
        /// </summary>
        private void GetAllRoomStatus()
        {
            DoaminServiceAgencyFactory.UsingFactory(domainService =>
            {
                var rss = domainService.GetAllRoomStatus();

                RoomStatues.Clear();
                foreach (var rs in rss)
                {
                    var v = new RoomStatusModel();
                    v.RoomId = rs.RoomId;
                    v.RoomTitle = rs.RoomTitle;
                    v.FloorId = rs.FloorId;
                    v.FloorTitle = rs.FloorTitle;
                    v.Status = (RoomStatusEnum)rs.Status;
                    v.Enabled = rs.RoomEnabled;
                    //Capture the trans for Quick open or Clear room
                    v.TransactionId = rs.TransactionId.GetValueOrDefault(Guid.Empty);
                    v.RoomShortCut = rs.RoomShortCut;
                    v.ExtTransCustomerCount = rs.ExtTransCustomerCount;
                    v.ExtTransSerialNumber = rs.ExtTransSerialNumber;
                    v.ExtTransStartTime = rs.ExtTransStartTime;
                    v.ExtTransTotalAmount = rs.ExtTransTotalAmount;
                    v.ExtTransTotalItemConsumptionAmount = rs.ExtTransTotalItemConsumptionAmount;
                    v.ExtTransTotalRoomConsumptionAmount = rs.ExtTransTotalRoomConsumptionAmount;
                    RoomStatues.Add(v);
                }

                ReflashRoomStatus();
            });
        }

        /// <summary>
        /// Rebuilds RoomStatuesForDesplay from RoomStatues. It applies the floor filter, then
        /// either the disabled-only filter or the status checkboxes, and sorts by title.
        /// </summary>
        private void ReflashRoomStatus()
        {
            if (null != RoomStatues)
            {
                // The display collection is cleared and refilled rather than replaced, so bindings
                // to it stay attached.
                RoomStatuesForDesplay.Clear();

                var rooms = RoomStatues.Select(v => v);

                if (null != SelectedFloor && SelectedFloor.FloorId != Guid.Empty)
                {
                    rooms = rooms.Where(g => g.FloorId == SelectedFloor.FloorId);
                }
                if (!ShowDisabled)
                {
                    // Builds a string of the checked statuses' integer values, for example Free's
                    // value followed by Clear's when those two boxes are checked. A room passes
                    // when the text of its own status value occurs in that string.
                    var rs = "";
                    if (ShowFree)
                    {
                        rs += (int) RoomStatusEnum.Free;
                    }
                    if (ShowInUse)
                    {
                        rs += (int) RoomStatusEnum.InUse;
                    }
                    if (ShowClear)
                    {
                        rs += ((int) RoomStatusEnum.Clear);
                    }
                    if (ShowReservered)
                    {
                        rs += (int) RoomStatusEnum.Reservered;
                    }

                    // With at least one box checked, only enabled rooms with a checked status
                    // remain; with none checked, no status or enabled filter is applied.
                    if (rs.Length > 0)
                    {
                        rooms = rooms.Where(g => (g.Enabled && rs.Contains((int) g.Status + "")));
                    }
                }
                else
                {
                    //只显示停用的
                    rooms = rooms.Where(g => g.Enabled == false);
                }

                // Rooms are added in title order, and SelectRoom relies on that order when it
                // takes the first match.
                foreach (var room in rooms.OrderBy(g => g.RoomTitle))
                {
                    RoomStatuesForDesplay.Add(room);
                }
            }
        }
        #endregion

        #region 房台查询

        /// <summary>
        /// 获取所有的区域信息
        /// </summary>
        /// <returns></returns>
        private void GetAllFloor()
        {
            // Any exception from the service is ignored and leaves only the all-areas entry in the
            // list.
            DoaminServiceAgencyFactory.UsingFactory(domainService =>
            {
                List<Floor> fs = null;
                try
                {
                    fs = domainService.GetAllFloor();
                }
                catch (Exception)
                {
                }

                Floors.Clear();

                // The all-areas entry has FloorId Guid.Empty, which ReflashRoomStatus treats as no
                // floor filter.
                Floors.Add(new Floor { FloorId = Guid.Empty, Title = "所有区域" });
                if (null != fs)
                {
                    foreach (var f in fs)
                    {
                        Floors.Add(f);
                    }
                }
            });
        }
        #endregion

        #region 房台选择

        /// <summary>
        /// 选择房台事件
        /// </summary>
        /// <param name="cmdtext"></param>
        private void SelectRoom(string cmdtext)
        {
            RoomStatusModel r;
            // Searches only the display list, so rooms hidden by the current filters cannot be
            // picked by shortcut.
            if (String.IsNullOrEmpty(cmdtext))
            {
                r = RoomStatuesForDesplay.FirstOrDefault();
            }
            else
            {
                // Prefix match that ignores case, in title order; for example "A" picks the first
                // listed room whose shortcut starts with A or a.
                r = RoomStatuesForDesplay.Where(g => g.RoomShortCut.StartsWith(cmdtext, StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
            }

            if (null != r)
            {
                SelectedRoom = r;
                // Focus moves to the room list only when a room was found.
                SetFocusEvent("RoomStatusList", null);
            }
        }

        #endregion

        #region 页面导航

        /// <summary>
        /// Navigation requests for this view always reuse this instance.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
           
        }

        /// <summary>
        /// Every arrival reloads all room statuses, so changes made on other screens show when the
        /// user returns.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            GetAllRoomStatus();

        }

        /// <summary>
        /// Keeps the view and this model in the region when navigating away.
        /// </summary>
        public bool KeepAlive
        {
            get { return true; }
        }
        #endregion


    }
}
