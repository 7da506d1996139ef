/*
 * Backs the item management navigation page. Each of its four commands publishes a
 * RequestNavigateEvent on the shared event aggregator, aimed at the main region with this module's
 * id and one view name from ViewNames. The handlers ignore their command argument and hold no
 * state beyond the aggregator, so the four commands differ only in the view they request.
 */
using System;
using System.Windows.Input;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using SOLRETOR.Framework.WPF.Shell.Infrastructure;
using SOLRETOR.Framework.WPF.Shell.Infrastructure.Module;

namespace SOLRETOR.Restaurant.WPF.ItemManagement.ViewModel
{
    /// <summary>
    /// ItemManagementNav.xaml的ViewModel
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export]
    public class ItemManagementNavViewModel
    {
        #region 公共属性
        /// <summary>
        /// 商品类别命令
        /// </summary>
        public ICommand ItemCatelogNavCommand { get; private set; }
        /// <summary>
        /// 商品列表命令
        /// </summary>
        public ICommand ItemNavCommand { get; private set; }
        /// <summary>
        /// 作废原因命令
        /// </summary>
        public ICommand ItemVoidReasonCommand { get; private set; }
        /// <summary>
        /// 订单提示命令
        /// </summary>
        public ICommand OrderCueCommand { get; private set; }
        #endregion

        #region 私有成员
        /// <summary>
        /// Taken from the service locator when the instance is built, before the constructor body
        /// runs, so ServiceLocator.Current must already be set.
        /// </summary>
        private IEventAggregator eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        #endregion

        #region 构造函数
        /// <summary>
        /// Marks the parameterless constructor as the one MEF uses for this export; the navigation
        /// view also constructs an instance directly.
        /// </summary>
        [ImportingConstructor]
        /// <summary>
        /// 初始化命令
        /// </summary>
        public ItemManagementNavViewModel()
        {
            // Each command is a DelegateCommand<object> with no can-execute check, so each is
            // always enabled.
            ItemCatelogNavCommand = new DelegateCommand<object>(ItemCatelogNav);
            ItemNavCommand = new DelegateCommand<object>(ItemNav);
            ItemVoidReasonCommand = new DelegateCommand<object>(ItemVoidReasonNav);
            OrderCueCommand = new DelegateCommand<object>(OrderCueNav);
        }
        #endregion

        #region 命令的委托函数
        /// <summary>
        /// The URIs are relative and hold only the view name, with no query.
        /// </summary>
        private void ItemCatelogNav(object e) {
            eventAggregator
                .GetEvent<RequestNavigateEvent>()
                .Publish(new RequestNavigateEventContext(SOLRETORRegionType.SOLRETORMainRegion,
                                                ModuleInfo.ModuleId,
                                                new Uri(ViewNames.ItemCatelogListView, UriKind.Relative)));
        }

        private void ItemNav(object e) {
            eventAggregator
                .GetEvent<RequestNavigateEvent>()
                .Publish(new RequestNavigateEventContext(SOLRETORRegionType.SOLRETORMainRegion,
                                                ModuleInfo.ModuleId,
                                                new Uri(ViewNames.ItemListView, UriKind.Relative)));
        }

        private void ItemVoidReasonNav(object e) {
            eventAggregator
                .GetEvent<RequestNavigateEvent>()
                .Publish(new RequestNavigateEventContext(SOLRETORRegionType.SOLRETORMainRegion,
                                                ModuleInfo.ModuleId,
                                                new Uri(ViewNames.ItemVoidReasonView, UriKind.Relative)));
        }

        private void OrderCueNav(object e)
        {
            eventAggregator
                .GetEvent<RequestNavigateEvent>()
                .Publish(new RequestNavigateEventContext(SOLRETORRegionType.SOLRETORMainRegion,
                                                ModuleInfo.ModuleId,
                                                new Uri(ViewNames.OrderCueView, UriKind.Relative)));
        }
        #endregion
    }
}
