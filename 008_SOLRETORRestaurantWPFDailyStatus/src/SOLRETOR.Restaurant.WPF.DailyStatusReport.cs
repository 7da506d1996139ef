/*
 * Prism module exported through MEF and loaded only on demand. Its importing constructor and
 * Initialize are both empty, so loading it registers no views or services.
 */
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using SOLRETOR.Restaurant.WPF.DailyStatusReport.ViewModels;

namespace SOLRETOR.Restaurant.WPF.DailyStatusReport
{
    [ModuleExport(typeof(DailyStatusReport), InitializationMode = InitializationMode.OnDemand)]
    public class DailyStatusReport : IModule
    {
        [ImportingConstructor]
        public DailyStatusReport()
        {
        }

        public void Initialize()
        {
        }
    }
}
