/*
 * Code-behind for the item management navigation page. On construction it asks the domain service
 * whether the current user may use item management, and if that check throws it disables the page
 * and shows the error message. It then sets a fresh ItemManagementNavViewModel as its data
 * context. The service agency is closed whether or not the check throws.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using SOLRETOR.Restaurant.WPF.ItemManagement.ViewModel;
using System.ComponentModel.Composition;
using SOLRETOR.Restaurant.DomainService.Interface;

namespace SOLRETOR.Restaurant.WPF.ItemManagement.Views
{
    /// <summary>
    /// ItemManagementNav.xaml 的交互逻辑
    /// </summary>
    [Export(ViewNames.ItemManagementNav)]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ItemManagementNav : UserControl
    {
        public ItemManagementNav()
        {
            InitializeComponent();
            //检查权限
            CheckAuthorized();
            //初始化ViewModel并设置UI元素绑定时的数据上下文。
            ViewModel = new ItemManagementNavViewModel();
        }
        /// <summary>
        /// ViewModel类型的属性ViewModel。
        /// </summary>
        public ItemManagementNavViewModel ViewModel
        {
            // Reads back as null if DataContext has been set to anything other than this view
            // model.
            get { return this.DataContext as ItemManagementNavViewModel; }
            set { this.DataContext = value; }
        }
        /// <summary>
        /// 检查当前登录用户是否具有当前模块和功能的权限。
        /// </summary>
        private void CheckAuthorized() {
            var service = DoaminServiceAgencyFactory.GetDomainServiceAgency();            
            try
            {
                // The page is disabled only when this call throws.
                service.IsFunctionAuthorized((int)SOLRETOR.Restaurant.Utility.AuthorizedItem.ItemManagement);
            }
            catch (Exception ex)
            {
                this.IsEnabled = false;
                MessageBox.Show(ex.Message);
            }
            finally
            {
                DoaminServiceAgencyFactory.CloseService(service);
            }
            
        }
    }
}
