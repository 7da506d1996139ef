/*
 * Defines a Prism module that is exported through MEF and loaded on demand. Initialize creates the
 * dialog service the module keeps, and OpenModule clears three front-desk cache entries before
 * building a new room status view.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using System.Windows;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using System.Windows.Controls;
using SOLRETOR.Restaurant.WPF.FrontDesk.Services;
using SOLRETOR.Framework.WPF.Shell.Infrastructure;
using SOLRETOR.Restaurant.WPF.FrontDesk.Views.RoomStatus;
using Microsoft.Practices.EnterpriseLibrary.Caching;


namespace SOLRETOR.Restaurant.WPF.FrontDesk {
    /// <summary>
    /// OnDemand means the module catalog does not initialize this module at startup; Initialize
    /// runs only when the module is explicitly loaded.
    /// </summary>
    [ModuleExport(typeof(SOLRETOR.Restaurant.WPF.FrontDesk.FrontDesk), InitializationMode = InitializationMode.OnDemand)]
    public class FrontDesk : IModule {
        /// <summary>
        /// Stays null until Initialize runs.
        /// </summary>
        DialogService dialogService;
        public FrontDesk() {

        }
        /// <summary>
        /// 模板初次被载入
        /// </summary>
        public void Initialize() {
            //手工注入dialog Service
            dialogService = new DialogService();

        }
        /// <summary>
        /// 打开模块（第一屏）
        /// </summary>
        /// <returns></returns>

        private RoomStatusView OpenModule() {

            // ICacheManager must already be registered with the service locator before this runs;
            // removing these keys makes later cache reads miss rather than return earlier entries.
            ICacheManager cache = ServiceLocator.Current.GetInstance<ICacheManager>();
            cache.Remove("SOLRETOR.Restaurant.WPF.FrontDesk.OrderCue");
            cache.Remove("SOLRETOR.Restaurant.WPF.FrontDesk.Item");
            cache.Remove("SOLRETOR.Restaurant.WPF.FrontDesk.ItemCatelog");


            RoomStatusView welcome = new RoomStatusView();
            return welcome;
        }



    }


}
