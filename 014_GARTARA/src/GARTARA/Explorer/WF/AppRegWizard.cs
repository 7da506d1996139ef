using GARTARA.Configuration;

namespace GARTARA.Explorer.WF
{
    /// <summary>
    /// The site and application registration wizard. Compile-only shell; the wizard issue completes it.
    /// </summary>
    public class AppRegWizard : TabWizard
    {
        public AppRegWizard()
        {
        }

        /// <param name="appTypeTag">"ASP.NET", "Static HTML" or "Cassini".</param>
        public AppRegWizard(string appTypeTag, HostProcessConfigEntry host)
        {
        }
    }
}
