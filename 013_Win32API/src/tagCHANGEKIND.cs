/*
 * Names seven kinds of change, 0 to 6, then CHANGEKIND_MAX, whose value 7 equals that count.
 */
namespace Win32API {
    public enum tagCHANGEKIND {
        CHANGEKIND_ADDMEMBER = 0,
        CHANGEKIND_DELETEMEMBER = 1,
        CHANGEKIND_SETNAMES = 2,
        CHANGEKIND_SETDOCUMENTATION = 3,
        CHANGEKIND_GENERAL = 4,
        CHANGEKIND_INVALIDATE = 5,
        CHANGEKIND_CHANGEFAILED = 6,
        CHANGEKIND_MAX = 7,
    }
}
