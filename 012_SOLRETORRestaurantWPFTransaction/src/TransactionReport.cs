/*
 * Exports the report as a Prism module that loads only on demand. Its constructor and Initialize
 * are empty, so loading it registers nothing.
 */
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using System.ComponentModel.Composition;


namespace SOLRETOR.Restaurant.WPF.TransactionReport
{
    [ModuleExport(typeof(TransactionReport),
     InitializationMode = InitializationMode.OnDemand)]
    public class TransactionReport : IModule
    {
        [ImportingConstructor]
        public TransactionReport(

            )
        {
        }
        public void Initialize()
        {
        }
    }
}
