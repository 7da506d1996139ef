using System;

namespace GARTARA.Configuration
{
    public static partial class AppPoolRegistrationHelper
    {
        /// <summary>The legacy application of the product's own Explorer; it gets no shortcuts.</summary>
        public static readonly Guid LegacyCassiniExplorerAppID = new Guid("{0B3E9D5C-7A21-4F68-8C4D-2E6A1F9B5D30}");
    }
}
