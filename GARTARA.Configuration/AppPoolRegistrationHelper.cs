using System;

namespace GARTARA.Configuration
{
    public static partial class AppPoolRegistrationHelper
    {
    }
}
