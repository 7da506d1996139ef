/*
 * Declares an on-demand Prism module exported through MEF. Its constructor and Initialize have
 * empty bodies, so loading it does no setup of its own.
 */
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;

namespace SOLRETOR.Restaurant.WPF.ItemManagement
{
    [ModuleExport(typeof(ItemManagement), InitializationMode = InitializationMode.OnDemand)]
    public class ItemManagement : IModule
    {
        [ImportingConstructor]
        public ItemManagement()
        {

        }

        public void Initialize()
        {

        }
    }
}
