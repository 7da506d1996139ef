/*
 * Exposes a Prism module through MEF that loads only on demand and does nothing when initialized,
 * plus a static module id string.
 */
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using System.ComponentModel.Composition;
namespace SOLRETOR.Restaurant.WPF.MergeTransactionReport
{
     public class ModuleInfo
    {

        public static string ModuleId = "MergeTransactionReport";
    }

    [ModuleExport(typeof(MergeTransactionReport), InitializationMode = InitializationMode.OnDemand)]
    public class MergeTransactionReport : IModule
    {
        [ImportingConstructor]
        public MergeTransactionReport()
        {
           
        }


        /// <summary>
        /// Empty, so loading the module registers no views or services.
        /// </summary>
        public void Initialize()
        {
        }


    }
}
