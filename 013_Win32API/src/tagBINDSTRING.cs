/*
 * Numbers the kinds of string that a binding request can ask for, from 1 to 17.
 */
namespace Win32API {
    /// <summary>
    /// No member has the value 0, so default(tagBINDSTRING) holds a value with no name.
    /// </summary>
    public enum tagBINDSTRING {
        BINDSTRING_HEADERS = 1,
        BINDSTRING_ACCEPT_MIMES = 2,
        BINDSTRING_EXTRA_URL = 3,
        BINDSTRING_LANGUAGE = 4,
        BINDSTRING_USERNAME = 5,
        BINDSTRING_PASSWORD = 6,
        BINDSTRING_UA_PIXELS = 7,
        BINDSTRING_UA_COLOR = 8,
        BINDSTRING_OS = 9,
        BINDSTRING_USER_AGENT = 10,
        BINDSTRING_ACCEPT_ENCODINGS = 11,
        BINDSTRING_POST_COOKIE = 12,
        BINDSTRING_POST_DATA_MIME = 13,
        BINDSTRING_URL = 14,
        BINDSTRING_IID = 15,
        BINDSTRING_FLAG_BIND_TO_OBJECT = 16,
        BINDSTRING_PTR_BIND_CONTEXT = 17,
    }
}
