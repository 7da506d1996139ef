/*
 * Declares fixed-layout structs and one enum that mirror native Windows data passed through
 * unmanaged calls: window-class registration, GDI transforms and glyph widths, file information,
 * serial-port settings, console buffers, and certificate, revocation and signed-message data.
 * Every struct uses LayoutKind.Explicit with a FieldOffset on each field and a declared Size, so
 * the bytes sit exactly where the offsets say rather than where the runtime would place them.
 * Offsets advance by 4 after every pointer field, so the layouts match native memory only where
 * pointers are 4 bytes wide. Structs embed others by value (RECT, FILETIME, DCB, blobs) or reach
 * them through pointers, often as a count field beside an array pointer.
 */
namespace Win32API
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Twelve 4-byte fields fill the 0x30 (48) bytes exactly. Windows reads cbSize to tell this
    /// extended layout apart from WNDCLASSW, so it is set to 48 before the struct is passed.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=0x30)]
    public struct WNDCLASSEXA
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public uint style;
        /// <summary>
        /// An untyped pointer, so it must hold the address of a native-callable window procedure.
        /// If that address comes from Marshal.GetFunctionPointerForDelegate, the delegate must stay
        /// reachable as long as windows of the class can receive messages.
        /// </summary>
        [FieldOffset(8)]
        public unsafe void* lpfnWndProc;
        [FieldOffset(12)]
        public int cbClsExtra;
        [FieldOffset(0x10)]
        public int cbWndExtra;
        [FieldOffset(20)]
        public unsafe HINSTANCE__* hInstance;
        [FieldOffset(0x18)]
        public unsafe HICON__* hIcon;
        [FieldOffset(0x1c)]
        public unsafe HICON__* hCursor;
        [FieldOffset(0x20)]
        public unsafe HBRUSH__* hbrBackground;
        /// <summary>
        /// Only the address of an 8-bit, null-terminated string is stored. The text must stay
        /// pinned or in unmanaged memory for as long as Windows may read it.
        /// </summary>
        [FieldOffset(0x24)]
        public unsafe sbyte* lpszMenuName;
        [FieldOffset(40)]
        public unsafe sbyte* lpszClassName;
        [FieldOffset(0x2c)]
        public unsafe HICON__* hIconSm;
    }

    /// <summary>
    /// Same offsets and 48-byte size as WNDCLASSEXA. Only the two string fields differ: they point
    /// to 16-bit code units (ushort*) instead of 8-bit characters.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=0x30)]
    public struct WNDCLASSEXW
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public uint style;
        [FieldOffset(8)]
        public unsafe void* lpfnWndProc;
        [FieldOffset(12)]
        public int cbClsExtra;
        [FieldOffset(0x10)]
        public int cbWndExtra;
        [FieldOffset(20)]
        public unsafe HINSTANCE__* hInstance;
        [FieldOffset(0x18)]
        public unsafe HICON__* hIcon;
        [FieldOffset(0x1c)]
        public unsafe HICON__* hCursor;
        [FieldOffset(0x20)]
        public unsafe HBRUSH__* hbrBackground;
        [FieldOffset(0x24)]
        public unsafe ushort* lpszMenuName;
        [FieldOffset(40)]
        public unsafe ushort* lpszClassName;
        [FieldOffset(0x2c)]
        public unsafe HICON__* hIconSm;
    }

    /// <summary>
    /// Has no cbSize or hIconSm, so each shared field sits 4 bytes lower than in WNDCLASSEXW. For
    /// example, style moves from 4 to 0 and lpszClassName from 40 to 0x24, giving ten 4-byte fields
    /// and 40 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=40)]
    public struct WNDCLASSW
    {
        [FieldOffset(0)]
        public uint style;
        [FieldOffset(4)]
        public unsafe void* lpfnWndProc;
        [FieldOffset(8)]
        public int cbClsExtra;
        [FieldOffset(12)]
        public int cbWndExtra;
        [FieldOffset(0x10)]
        public unsafe HINSTANCE__* hInstance;
        [FieldOffset(20)]
        public unsafe HICON__* hIcon;
        [FieldOffset(0x18)]
        public unsafe HICON__* hCursor;
        [FieldOffset(0x1c)]
        public unsafe HBRUSH__* hbrBackground;
        [FieldOffset(0x20)]
        public unsafe ushort* lpszMenuName;
        [FieldOffset(0x24)]
        public unsafe ushort* lpszClassName;
    }

    /// <summary>
    /// Six floats at 4-byte steps make 0x18 (24) bytes. GDI maps a point as x' = x*eM11 + y*eM21 +
    /// eDx and y' = x*eM12 + y*eM22 + eDy. With eM11 = eM22 = 2, eM12 = eM21 = 0, eDx = 10 and eDy
    /// = 0, the point (3, 4) becomes (16, 8).
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=0x18)]
    public struct XFORM
    {
        [FieldOffset(0)]
        public float eM11;
        [FieldOffset(4)]
        public float eM12;
        [FieldOffset(8)]
        public float eM21;
        [FieldOffset(12)]
        public float eM22;
        [FieldOffset(0x10)]
        public float eDx;
        [FieldOffset(20)]
        public float eDy;
    }

    /// <summary>
    /// The values are set explicitly, so reordering the members does not change the numbers native
    /// code receives.
    /// </summary>
    public enum XLAT_SIDE
    {
        XLAT_CLIENT = 2,
        XLAT_SERVER = 1
    }

    /// <summary>
    /// Four untyped function pointers at 4-byte steps fill the 16 bytes. Nothing checks their
    /// signatures, so each slot must hold a function with the native signature the reader expects.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=0x10)]
    public struct XMIT_ROUTINE_QUINTUPLE
    {
        [FieldOffset(0)]
        public unsafe void* pfnTranslateToXmit;
        [FieldOffset(4)]
        public unsafe void* pfnTranslateFromXmit;
        [FieldOffset(8)]
        public unsafe void* pfnFreeXmit;
        [FieldOffset(12)]
        public unsafe void* pfnFreeInst;
    }

    /// <summary>
    /// abcB is unsigned while abcA and abcC are signed and may be negative. The total advance of a
    /// glyph is A + B + C; for example, A = -1, B = 8, C = 2 gives 9.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=12)]
    public struct _ABC
    {
        [FieldOffset(0)]
        public int abcA;
        [FieldOffset(4)]
        public uint abcB;
        [FieldOffset(8)]
        public int abcC;
    }

    /// <summary>
    /// Float form of _ABC with the same three 4-byte slots and the same A + B + C sum, so
    /// fractional widths are kept.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=12)]
    public struct _ABCFLOAT
    {
        [FieldOffset(0)]
        public float abcfA;
        [FieldOffset(4)]
        public float abcfB;
        [FieldOffset(8)]
        public float abcfC;
    }

    /// <summary>
    /// rc spans 0x10 to 0x1f, 16 bytes, which is why lParam lands at 0x20 and the total is 0x24
    /// (36). cbSize is set to 36 before use.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=0x24)]
    public struct _AppBarData
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public unsafe HWND__* hWnd;
        [FieldOffset(8)]
        public uint uCallbackMessage;
        [FieldOffset(12)]
        public uint uEdge;
        [FieldOffset(0x10)]
        public RECT rc;
        [FieldOffset(0x20)]
        public int lParam;
    }

    [StructLayout(LayoutKind.Explicit, Size=0x34)]
    public struct _BY_HANDLE_FILE_INFORMATION
    {
        [FieldOffset(0)]
        public uint dwFileAttributes;
        /// <summary>
        /// FILETIME takes 8 bytes here (4 to 12). Explicit layout lets it start at an offset that
        /// is not a multiple of 8, matching the native packing.
        /// </summary>
        [FieldOffset(4)]
        public FILETIME ftCreationTime;
        [FieldOffset(12)]
        public FILETIME ftLastAccessTime;
        [FieldOffset(20)]
        public FILETIME ftLastWriteTime;
        [FieldOffset(0x1c)]
        public uint dwVolumeSerialNumber;
        /// <summary>
        /// The 64-bit size is (nFileSizeHigh &lt;&lt; 32) | nFileSizeLow, built from ulong values
        /// so the shift does not overflow. For example, high = 1 and low = 0x10 give 4,294,967,312
        /// bytes.
        /// </summary>
        [FieldOffset(0x20)]
        public uint nFileSizeHigh;
        [FieldOffset(0x24)]
        public uint nFileSizeLow;
        [FieldOffset(40)]
        public uint nNumberOfLinks;
        /// <summary>
        /// nFileIndexHigh and nFileIndexLow combine the same way into one 64-bit index. Together
        /// with dwVolumeSerialNumber it can tell whether two open handles refer to the same file.
        /// </summary>
        [FieldOffset(0x2c)]
        public uint nFileIndexHigh;
        [FieldOffset(0x30)]
        public uint nFileIndexLow;
    }

    /// <summary>
    /// cbData gives how many bytes pbData points to. The struct owns none of that memory.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=12)]
    public struct _CERTIFICATE_BLOB
    {
        [FieldOffset(0)]
        public uint dwCertEncodingType;
        [FieldOffset(4)]
        public uint cbData;
        [FieldOffset(8)]
        public unsafe byte* pbData;
    }

    /// <summary>
    /// An element links outward by pointer to its certificate context, revocation details and usage
    /// lists. TrustStatus is embedded by value in 8 bytes (8 to 0x10).
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=0x20)]
    public struct _CERT_CHAIN_ELEMENT
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public unsafe CERT_CONTEXT* pCertContext;
        [FieldOffset(8)]
        public CERT_TRUST_STATUS TrustStatus;
        [FieldOffset(0x10)]
        public unsafe _CERT_REVOCATION_INFO* pRevocationInfo;
        [FieldOffset(20)]
        public unsafe CERT_ENHKEY_USAGE* pIssuanceUsage;
        [FieldOffset(0x18)]
        public unsafe CERT_ENHKEY_USAGE* pApplicationUsage;
        [FieldOffset(0x1c)]
        public unsafe ushort* pwszExtendedErrorInfo;
    }

    [StructLayout(LayoutKind.Explicit, Size=40)]
    public struct _CERT_CHAIN_ENGINE_CONFIG
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public unsafe void* hRestrictedRoot;
        [FieldOffset(8)]
        public unsafe void* hRestrictedTrust;
        [FieldOffset(12)]
        public unsafe void* hRestrictedOther;
        /// <summary>
        /// cAdditionalStore is the number of store handles in the array at rghAdditionalStore. The
        /// two must agree, because the array length is known only from the count.
        /// </summary>
        [FieldOffset(16)]
        public uint cAdditionalStore;
        [FieldOffset(20)]
        public unsafe void** rghAdditionalStore;
        [FieldOffset(0x18)]
        public uint dwFlags;
        [FieldOffset(0x1c)]
        public uint dwUrlRetrievalTimeout;
        [FieldOffset(0x20)]
        public uint MaximumCachedCertificates;
        [FieldOffset(0x24)]
        public uint CycleDetectionModulus;
    }

    /// <summary>
    /// RequestedUsage is embedded inline from 4 to 0x10, 12 bytes, which gives the 16-byte total.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=0x10)]
    public struct _CERT_CHAIN_PARA
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public CERT_USAGE_MATCH RequestedUsage;
    }

    [StructLayout(LayoutKind.Explicit, Size=12)]
    public struct _CERT_CHAIN_POLICY_PARA
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public uint dwFlags;
        [FieldOffset(8)]
        public unsafe void* pvExtraPolicyPara;
    }

    /// <summary>
    /// The two index fields are signed ints, unlike the other unsigned members. They locate a chain
    /// and an element inside the chain context that was checked.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=20)]
    public struct _CERT_CHAIN_POLICY_STATUS
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public uint dwError;
        [FieldOffset(8)]
        public int lChainIndex;
        [FieldOffset(12)]
        public int lElementIndex;
        [FieldOffset(0x10)]
        public unsafe void* pvExtraPolicyStatus;
    }

    [StructLayout(LayoutKind.Explicit, Size=12)]
    public struct _CERT_CREATE_CONTEXT_PARA
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public unsafe void* pfnFree;
        [FieldOffset(8)]
        public unsafe void* pvFree;
    }

    /// <summary>
    /// cExtension counts the CERT_EXTENSION entries stored contiguously at rgExtension. The same
    /// count-beside-pointer pairing recurs in _CERT_NAME_INFO, _CERT_RDN, _CRL_ENTRY, _CRL_INFO and
    /// _CRYPT_ATTRIBUTES.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=8)]
    public struct _CERT_EXTENSIONS
    {
        [FieldOffset(0)]
        public uint cExtension;
        [FieldOffset(4)]
        public unsafe CERT_EXTENSION* rgExtension;
    }

    /// <summary>
    /// The offset gaps fix the embedded sizes. CRYPT_OBJID_BLOB takes 8 bytes,
    /// CRYPT_ALGORITHM_IDENTIFIER 12, FILETIME 8, CERT_PUBLIC_KEY_INFO 24 (0x38 to 80) and
    /// CRYPT_BIT_BLOB 12, leaving the extension pair at 0x68 and 0x6c.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=0x70)]
    public struct _CERT_INFO
    {
        [FieldOffset(0)]
        public uint dwVersion;
        [FieldOffset(4)]
        public CRYPT_OBJID_BLOB SerialNumber;
        [FieldOffset(12)]
        public CRYPT_ALGORITHM_IDENTIFIER SignatureAlgorithm;
        [FieldOffset(0x18)]
        public CRYPT_OBJID_BLOB Issuer;
        [FieldOffset(0x20)]
        public FILETIME NotBefore;
        [FieldOffset(40)]
        public FILETIME NotAfter;
        [FieldOffset(0x30)]
        public CRYPT_OBJID_BLOB Subject;
        [FieldOffset(0x38)]
        public CERT_PUBLIC_KEY_INFO SubjectPublicKeyInfo;
        [FieldOffset(80)]
        public CRYPT_BIT_BLOB IssuerUniqueId;
        [FieldOffset(0x5c)]
        public CRYPT_BIT_BLOB SubjectUniqueId;
        [FieldOffset(0x68)]
        public uint cExtension;
        [FieldOffset(0x6c)]
        public unsafe CERT_EXTENSION* rgExtension;
    }

    /// <summary>
    /// A name is read in two levels. rgRDN holds cRDN _CERT_RDN entries, and each of those holds
    /// cRDNAttr _CERT_RDN_ATTR entries, so a full walk needs two nested loops bounded by those
    /// counts.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=8)]
    public struct _CERT_NAME_INFO
    {
        [FieldOffset(0)]
        public uint cRDN;
        [FieldOffset(4)]
        public unsafe _CERT_RDN* rgRDN;
    }

    [StructLayout(LayoutKind.Explicit, Size=0x20)]
    public struct _CERT_PHYSICAL_STORE_INFO
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public unsafe sbyte* pszOpenStoreProvider;
        [FieldOffset(8)]
        public uint dwOpenEncodingType;
        [FieldOffset(12)]
        public uint dwOpenFlags;
        [FieldOffset(0x10)]
        public CRYPT_OBJID_BLOB OpenParameters;
        [FieldOffset(0x18)]
        public uint dwFlags;
        [FieldOffset(0x1c)]
        public uint dwPriority;
    }

    [StructLayout(LayoutKind.Explicit, Size=8)]
    public struct _CERT_RDN
    {
        [FieldOffset(0)]
        public uint cRDNAttr;
        [FieldOffset(4)]
        public unsafe _CERT_RDN_ATTR* rgRDNAttr;
    }

    /// <summary>
    /// pszObjId points to an 8-bit, null-terminated string. Value is an 8-byte blob placed inline
    /// at offset 8, giving 16 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=0x10)]
    public struct _CERT_RDN_ATTR
    {
        [FieldOffset(0)]
        public unsafe sbyte* pszObjId;
        [FieldOffset(4)]
        public uint dwValueType;
        [FieldOffset(8)]
        public CRYPT_OBJID_BLOB Value;
    }

    /// <summary>
    /// The three context and entry pointers are each 4 bytes. fDeltaCrlEntry is stored as a 4-byte
    /// int flag rather than a one-byte bool so that it keeps the native width.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=20)]
    public struct _CERT_REVOCATION_CRL_INFO
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public unsafe CRL_CONTEXT* pBaseCrlContext;
        [FieldOffset(8)]
        public unsafe CRL_CONTEXT* pDeltaCrlContext;
        [FieldOffset(12)]
        public unsafe _CRL_ENTRY* pCrlEntry;
        [FieldOffset(0x10)]
        public int fDeltaCrlEntry;
    }

    /// <summary>
    /// Revocation data goes down one more level: pCrlInfo points to a _CERT_REVOCATION_CRL_INFO,
    /// which points to the CRL contexts and the matching entry.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=0x1c)]
    public struct _CERT_REVOCATION_INFO
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public uint dwRevocationResult;
        [FieldOffset(8)]
        public unsafe sbyte* pszRevocationOid;
        [FieldOffset(12)]
        public unsafe void* pvOidSpecificInfo;
        [FieldOffset(0x10)]
        public int fHasFreshnessTime;
        [FieldOffset(20)]
        public uint dwFreshnessTime;
        [FieldOffset(0x18)]
        public unsafe _CERT_REVOCATION_CRL_INFO* pCrlInfo;
    }

    [StructLayout(LayoutKind.Explicit, Size=0x18)]
    public struct _CERT_REVOCATION_PARA
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public unsafe CERT_CONTEXT* pIssuerCert;
        [FieldOffset(8)]
        public uint cCertStore;
        /// <summary>
        /// rgCertStore points to cCertStore store handles. pftTimeToUse is a pointer rather than an
        /// inline FILETIME, so it can be null while the layout stays at 0x18 bytes.
        /// </summary>
        [FieldOffset(12)]
        public unsafe void** rgCertStore;
        [FieldOffset(0x10)]
        public unsafe void* hCrlStore;
        [FieldOffset(20)]
        public unsafe FILETIME* pftTimeToUse;
    }

    [StructLayout(LayoutKind.Explicit, Size=0x18)]
    public struct _CERT_REVOCATION_STATUS
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public uint dwIndex;
        [FieldOffset(8)]
        public uint dwError;
        [FieldOffset(12)]
        public uint dwReason;
        [FieldOffset(0x10)]
        public int fHasFreshnessTime;
        [FieldOffset(20)]
        public uint dwFreshnessTime;
    }

    /// <summary>
    /// rgpElement is an array of pointers, not of structs: element i is reached as
    /// rgpElement[i]-&gt;field, for i from 0 up to cElement - 1.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=0x20)]
    public struct _CERT_SIMPLE_CHAIN
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public CERT_TRUST_STATUS TrustStatus;
        [FieldOffset(12)]
        public uint cElement;
        [FieldOffset(0x10)]
        public unsafe _CERT_CHAIN_ELEMENT** rgpElement;
        [FieldOffset(20)]
        public unsafe _CERT_TRUST_LIST_INFO* pTrustListInfo;
        [FieldOffset(0x18)]
        public int fHasRevocationFreshnessTime;
        [FieldOffset(0x1c)]
        public uint dwRevocationFreshnessTime;
    }

    /// <summary>
    /// Holds only cbSize, so the declared Size is 4.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=4)]
    public struct _CERT_SYSTEM_STORE_INFO
    {
        [FieldOffset(0)]
        public uint cbSize;
    }

    [StructLayout(LayoutKind.Explicit, Size=12)]
    public struct _CERT_TRUST_LIST_INFO
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public unsafe _CTL_ENTRY* pCtlEntry;
        [FieldOffset(8)]
        public unsafe CTL_CONTEXT* pCtlContext;
    }

    /// <summary>
    /// Both fields start at offset 0, so they share storage. On little-endian x86, writing
    /// AsciiChar changes only the low byte of UnicodeChar, and the high byte keeps whatever it held
    /// before.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=2)]
    public struct _CHAR_INFO____unnamed
    {
        [FieldOffset(0)]
        public ushort UnicodeChar;
        [FieldOffset(0)]
        public sbyte AsciiChar;
    }

    /// <summary>
    /// Three count-and-array pairs: signers, encoded certificates and encoded CRLs. Each count must
    /// match the number of entries its pointer reaches.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=0x1c)]
    public struct _CMSG_SIGNED_ENCODE_INFO
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public uint cSigners;
        [FieldOffset(8)]
        public unsafe _CMSG_SIGNER_ENCODE_INFO* rgSigners;
        [FieldOffset(12)]
        public uint cCertEncoded;
        [FieldOffset(0x10)]
        public unsafe CRYPT_OBJID_BLOB* rgCertEncoded;
        [FieldOffset(20)]
        public uint cCrlEncoded;
        [FieldOffset(0x18)]
        public unsafe CRYPT_OBJID_BLOB* rgCrlEncoded;
    }

    /// <summary>
    /// HashAlgorithm is embedded in 12 bytes (0x10 to 0x1c), which is why pvHashAuxInfo sits at
    /// 0x1c. Authenticated and unauthenticated attributes each come as a count plus an array
    /// pointer.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=0x30)]
    public struct _CMSG_SIGNER_ENCODE_INFO
    {
        [FieldOffset(0)]
        public uint cbSize;
        [FieldOffset(4)]
        public unsafe _CERT_INFO* pCertInfo;
        [FieldOffset(8)]
        public uint hCryptProv;
        [FieldOffset(12)]
        public uint dwKeySpec;
        [FieldOffset(0x10)]
        public CRYPT_ALGORITHM_IDENTIFIER HashAlgorithm;
        [FieldOffset(0x1c)]
        public unsafe void* pvHashAuxInfo;
        [FieldOffset(0x20)]
        public uint cAuthAttr;
        [FieldOffset(0x24)]
        public unsafe CRYPT_ATTRIBUTE* rgAuthAttr;
        [FieldOffset(40)]
        public uint cUnauthAttr;
        [FieldOffset(0x2c)]
        public unsafe CRYPT_ATTRIBUTE* rgUnauthAttr;
    }

    /// <summary>
    /// pfnStreamOutput is an untyped callback address and pvArg is a separate untyped pointer
    /// stored beside it. Neither carries type information, so the caller keeps both consistent.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=12)]
    public struct _CMSG_STREAM_INFO
    {
        [FieldOffset(0)]
        public uint cbContent;
        [FieldOffset(4)]
        public unsafe void* pfnStreamOutput;
        [FieldOffset(8)]
        public unsafe void* pvArg;
    }

    /// <summary>
    /// DCB is embedded in 28 bytes (8 to 0x24). wcProviderData_1 holds a single 16-bit value,
    /// followed by 2 bytes of padding up to the declared 0x34.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=0x34)]
    public struct _COMMCONFIG
    {
        [FieldOffset(0)]
        public uint dwSize;
        [FieldOffset(4)]
        public ushort wVersion;
        [FieldOffset(6)]
        public ushort wReserved;
        [FieldOffset(8)]
        public DCB dcb;
        [FieldOffset(0x24)]
        public uint dwProviderSubType;
        [FieldOffset(40)]
        public uint dwProviderOffset;
        [FieldOffset(0x2c)]
        public uint dwProviderSize;
        [FieldOffset(0x30)]
        public ushort wcProviderData_1;
    }

    /// <summary>
    /// The two 16-bit fields at 40 and 0x2a pack into one 4-byte slot. wcProvChar_1 at 60 is a
    /// single 16-bit value padded up to the 64-byte Size.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=0x40)]
    public struct _COMMPROP
    {
        [FieldOffset(0)]
        public ushort wPacketLength;
        [FieldOffset(2)]
        public ushort wPacketVersion;
        [FieldOffset(4)]
        public uint dwServiceMask;
        [FieldOffset(8)]
        public uint dwReserved1;
        [FieldOffset(12)]
        public uint dwMaxTxQueue;
        [FieldOffset(0x10)]
        public uint dwMaxRxQueue;
        [FieldOffset(20)]
        public uint dwMaxBaud;
        [FieldOffset(0x18)]
        public uint dwProvSubType;
        [FieldOffset(0x1c)]
        public uint dwProvCapabilities;
        [FieldOffset(0x20)]
        public uint dwSettableParams;
        [FieldOffset(0x24)]
        public uint dwSettableBaud;
        [FieldOffset(40)]
        public ushort wSettableData;
        [FieldOffset(0x2a)]
        public ushort wSettableStopParity;
        [FieldOffset(0x2c)]
        public uint dwCurrentTxQueue;
        [FieldOffset(0x30)]
        public uint dwCurrentRxQueue;
        [FieldOffset(0x34)]
        public uint dwProvSpec1;
        [FieldOffset(0x38)]
        public uint dwProvSpec2;
        [FieldOffset(60)]
        public ushort wcProvChar_1;
    }

    /// <summary>
    /// Each field is in milliseconds. The total read limit is ReadTotalTimeoutMultiplier times the
    /// bytes requested plus ReadTotalTimeoutConstant, so a multiplier of 10, a constant of 100 and
    /// a 50-byte read allow 600 ms.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=20)]
    public struct _COMMTIMEOUTS
    {
        [FieldOffset(0)]
        public uint ReadIntervalTimeout;
        [FieldOffset(4)]
        public uint ReadTotalTimeoutMultiplier;
        [FieldOffset(8)]
        public uint ReadTotalTimeoutConstant;
        [FieldOffset(12)]
        public uint WriteTotalTimeoutMultiplier;
        [FieldOffset(0x10)]
        public uint WriteTotalTimeoutConstant;
    }

    /// <summary>
    /// The size is 0x16 (22), not a multiple of 4. The 2-byte wAttributes puts SMALL_RECT at 10 and
    /// the last COORD at 0x12, matching the native 2-byte packing of these members.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=0x16)]
    public struct _CONSOLE_SCREEN_BUFFER_INFO
    {
        [FieldOffset(0)]
        public COORD dwSize;
        [FieldOffset(4)]
        public COORD dwCursorPosition;
        [FieldOffset(8)]
        public ushort wAttributes;
        [FieldOffset(10)]
        public SMALL_RECT srWindow;
        [FieldOffset(0x12)]
        public COORD dwMaximumWindowSize;
    }

    /// <summary>
    /// The serial number blob is embedded in 8 bytes and the revocation FILETIME in another 8,
    /// placing the extension count and pointer at 0x10 and 20.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=0x18)]
    public struct _CRL_ENTRY
    {
        [FieldOffset(0)]
        public CRYPT_OBJID_BLOB SerialNumber;
        [FieldOffset(8)]
        public FILETIME RevocationDate;
        [FieldOffset(0x10)]
        public uint cExtension;
        [FieldOffset(20)]
        public unsafe CERT_EXTENSION* rgExtension;
    }

    /// <summary>
    /// Holds two independent arrays, revoked entries (cCRLEntry, rgCRLEntry) and CRL extensions
    /// (cExtension, rgExtension). Each pointer is bounded only by its own count.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=0x38)]
    public struct _CRL_INFO
    {
        [FieldOffset(0)]
        public uint dwVersion;
        [FieldOffset(4)]
        public CRYPT_ALGORITHM_IDENTIFIER SignatureAlgorithm;
        [FieldOffset(0x10)]
        public CRYPT_OBJID_BLOB Issuer;
        [FieldOffset(0x18)]
        public FILETIME ThisUpdate;
        [FieldOffset(0x20)]
        public FILETIME NextUpdate;
        [FieldOffset(40)]
        public uint cCRLEntry;
        [FieldOffset(0x2c)]
        public unsafe _CRL_ENTRY* rgCRLEntry;
        [FieldOffset(0x30)]
        public uint cExtension;
        [FieldOffset(0x34)]
        public unsafe CERT_EXTENSION* rgExtension;
    }

    /// <summary>
    /// cAttr counts the CRYPT_ATTRIBUTE entries at rgAttr, 8 bytes in all. The struct holds no
    /// attribute data itself, only the count and the address.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=8)]
    public struct _CRYPT_ATTRIBUTES
    {
        [FieldOffset(0)]
        public uint cAttr;
        [FieldOffset(4)]
        public unsafe CRYPT_ATTRIBUTE* rgAttr;
    }
}
