using System;

namespace GARTARA.MonitoringCommons
{
    /// <summary>
    /// Base of the objects served over remoting; a served singleton lives as long as its process.
    /// </summary>
    public class Remoter : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
