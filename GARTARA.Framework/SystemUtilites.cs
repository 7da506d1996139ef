using System;

namespace GARTARA.Framework
{
    public static partial class SystemUtilites
    {
    }
}
