using System;

namespace GARTARA.Configuration
{
    /// <summary>
    /// The product's configuration store of host processes, web applications and redirections.
    /// </summary>
    public static partial class Metabase
    {
    }
}
