/*
 * Declares value types and enums that mirror native Windows structures, so data can be passed to
 * or read from unmanaged memory through pointers. Every struct except CERT_REQUEST_INFO fixes each
 * field with an explicit offset and a total Size, so the managed layout matches the native one
 * byte for byte. Pointer fields take 4 bytes in those offsets, so these layouts assume 4-byte
 * pointers. Many structs build on each other: count-and-pointer pairs describe arrays, blobs are
 * embedded by value inside larger records, and some fields share an offset to form unions. There
 * are no methods, so nothing here allocates, copies or frees the memory that the pointer fields
 * refer to.
 */
using System;
using System.Security;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

namespace Win32API
{
	using System;
	using System.Runtime;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Count-and-pointer pair: cElems gives how many FILETIME elements start at pElems. The same
	/// 8-byte shape, a uint count at 0 and a pointer at 4, recurs in every CA* struct below.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=8)]
	public struct CAFILETIME
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint cElems;

		/// <summary>
		/// Points to the first element, and the element size comes from FILETIME. With cElems = 0
		/// there are no elements to read behind the pointer.
		/// </summary>
		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public  unsafe FILETIME* pElems;
	}

	/// <summary>
	/// Array of 32-bit floats, so cElems = 3 means pElems spans 3 × 4 = 12 bytes.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=8)]
	public struct CAFLT
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint cElems;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public  unsafe float* pElems;
	}

	/// <summary>
	/// Same count-and-pointer shape for LARGE_INTEGER elements; the stride comes from that type,
	/// not from this struct.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=8)]
	public struct CAH
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint cElems;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public  unsafe LARGE_INTEGER* pElems;
	}

	/// <summary>
	/// Signed 16-bit elements, so cElems = 5 spans 5 × 2 = 10 bytes at pElems.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=8)]
	public struct CAI
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint cElems;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public  unsafe short* pElems;
	}

	/// <summary>
	/// Signed 32-bit elements. The byte layout is identical to CASCODE below.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=8)]
	public struct CAL
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint cElems;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public  unsafe int* pElems;
	}

	/// <summary>
	/// Codes run from 0 to 9, and CC_MAX = 9 is one past CC_MPWPASCAL. CC_MSCPASCAL is defined as
	/// CC_PASCAL, and C# allows that forward reference, so both names carry the value 2.
	/// Enum.ToString or GetName on 2 may return either name, so compare values rather than names.
	/// </summary>
	public enum CALLCONV
	{

		/// <summary>
		/// CC_FASTCALL -> 0
		/// </summary>
		CC_FASTCALL = 0,

		/// <summary>
		/// CC_CDECL -> 1
		/// </summary>
		CC_CDECL = 1,

		/// <summary>
		/// CC_MSCPASCAL -> CC_PASCAL
		/// </summary>
		CC_MSCPASCAL = CC_PASCAL,

		/// <summary>
		/// CC_PASCAL -> 2
		/// </summary>
		CC_PASCAL = 2,

		/// <summary>
		/// CC_MACPASCAL -> 3
		/// </summary>
		CC_MACPASCAL = 3,

		/// <summary>
		/// CC_STDCALL -> 4
		/// </summary>
		CC_STDCALL = 4,

		/// <summary>
		/// CC_FPFASTCALL -> 5
		/// </summary>
		CC_FPFASTCALL = 5,

		/// <summary>
		/// CC_SYSCALL -> 6
		/// </summary>
		CC_SYSCALL = 6,

		/// <summary>
		/// CC_MPWCDECL -> 7
		/// </summary>
		CC_MPWCDECL = 7,

		/// <summary>
		/// CC_MPWPASCAL -> 8
		/// </summary>
		CC_MPWPASCAL = 8,

		/// <summary>
		/// CC_MAX -> 9
		/// </summary>
		CC_MAX = 9,
	}

	/// <summary>
	/// pElems points at a table of cElems pointers, not at characters. With cElems = 2 the table
	/// holds 2 × 4 = 8 bytes, and each entry leads to its own 8-bit character string.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=8)]
	public struct CALPSTR
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint cElems;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public  unsafe sbyte** pElems;
	}

	/// <summary>
	/// Same table-of-pointers shape as CALPSTR, but each entry points to a string of 16-bit
	/// (ushort) characters.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=8)]
	public struct CALPWSTR
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint cElems;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public  unsafe ushort** pElems;
	}

	/// <summary>
	/// Counted array of PROPVARIANT values; the element stride is the size of PROPVARIANT.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=8)]
	public struct CAPROPVARIANT
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint cElems;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public  unsafe PROPVARIANT* pElems;
	}

	/// <summary>
	/// Same bytes as CAL: a uint count at 0 and a pointer to signed 32-bit ints at 4.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=8)]
	public struct CASCODE
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint cElems;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public  unsafe int* pElems;
	}

	/// <summary>
	/// Byte array, so cElems equals the byte length at pElems.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=8)]
	public struct CAUB
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint cElems;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public  unsafe byte* pElems;
	}

	/// <summary>
	/// Counted array of ULARGE_INTEGER values, whose stride comes from that type.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=8)]
	public struct CAUH
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint cElems;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public  unsafe ULARGE_INTEGER* pElems;
	}

	/// <summary>
	/// Unsigned 16-bit elements, so cElems = 4 spans 8 bytes.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=8)]
	public struct CAUI
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint cElems;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public  unsafe ushort* pElems;
	}

	/// <summary>
	/// Unsigned 32-bit elements, so cElems = 4 spans 16 bytes.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=8)]
	public struct CAUL
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint cElems;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public  unsafe uint* pElems;
	}

	/// <summary>
	/// cbSize takes 4 bytes, and the 8-byte CERT_TRUST_STATUS at 4 pushes cChain to 12. The six
	/// 4-byte fields from 12 then end at 36. It holds two counted pointer arrays, and the second
	/// points back to this same struct type, so contexts can nest.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=36)]
	public struct CERT_CHAIN_CONTEXT
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint cbSize;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public CERT_TRUST_STATUS TrustStatus;

		[System.Runtime.InteropServices.FieldOffsetAttribute(12)]
		public uint cChain;

		/// <summary>
		/// Pointer to an array of cChain pointers, one per _CERT_SIMPLE_CHAIN. Index from 0 to
		/// cChain − 1 and dereference twice.
		/// </summary>
		[System.Runtime.InteropServices.FieldOffsetAttribute(16)]
		public  unsafe _CERT_SIMPLE_CHAIN** rgpChain;

		[System.Runtime.InteropServices.FieldOffsetAttribute(20)]
		public uint cLowerQualityChainContext;

		[System.Runtime.InteropServices.FieldOffsetAttribute(24)]
		public  unsafe CERT_CHAIN_CONTEXT** rgpLowerQualityChainContext;

		/// <summary>
		/// Declared as int rather than bool so it stays four bytes wide and the struct stays
		/// blittable.
		/// </summary>
		[System.Runtime.InteropServices.FieldOffsetAttribute(28)]
		public int fHasRevocationFreshnessTime;

		[System.Runtime.InteropServices.FieldOffsetAttribute(32)]
		public uint dwRevocationFreshnessTime;
	}

	/// <summary>
	/// Five 4-byte fields give 20 bytes. pbCertEncoded holds cbCertEncoded bytes, and pCertInfo
	/// points to a _CERT_INFO. CRL_CONTEXT below has the same shape.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=20)]
	public struct CERT_CONTEXT
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint dwCertEncodingType;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public  unsafe byte* pbCertEncoded;

		[System.Runtime.InteropServices.FieldOffsetAttribute(8)]
		public uint cbCertEncoded;

		[System.Runtime.InteropServices.FieldOffsetAttribute(12)]
		public  unsafe _CERT_INFO* pCertInfo;

		/// <summary>
		/// The store is kept as an untyped pointer, and no store type is declared here.
		/// </summary>
		[System.Runtime.InteropServices.FieldOffsetAttribute(16)]
		public  unsafe void* hCertStore;
	}

	/// <summary>
	/// cUsageIdentifier counts the entries in rgpszUsageIdentifier, an array of pointers to 8-bit
	/// strings. A count of 0 means the array has no entries to read.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=8)]
	public struct CERT_ENHKEY_USAGE
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint cUsageIdentifier;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public  unsafe sbyte** rgpszUsageIdentifier;
	}

	/// <summary>
	/// pszObjId and fCritical take 4 bytes each, so the 8-byte CRYPT_OBJID_BLOB Value starts at 8
	/// and the struct ends at 16.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=16)]
	public struct CERT_EXTENSION
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public  unsafe sbyte* pszObjId;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public int fCritical;

		[System.Runtime.InteropServices.FieldOffsetAttribute(8)]
		public CRYPT_OBJID_BLOB Value;
	}

	/// <summary>
	/// The 12-byte Algorithm ends at 12, where PublicKey begins. PublicKey is a 12-byte
	/// CRYPT_BIT_BLOB, giving 24 in all.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=24)]
	public struct CERT_PUBLIC_KEY_INFO
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public CRYPT_ALGORITHM_IDENTIFIER Algorithm;

		[System.Runtime.InteropServices.FieldOffsetAttribute(12)]
		public CRYPT_BIT_BLOB PublicKey;
	}

	/// <summary>
	/// The only struct here without explicit offsets. C# gives structs sequential layout by
	/// default, so fields are placed in declaration order with natural alignment. Reordering them
	/// changes the native layout, and the pointer width changes the size.
	/// </summary>
	public struct CERT_REQUEST_INFO
	{
		public uint dwVersion;

		public CRYPT_OBJID_BLOB Subject;

		public CERT_PUBLIC_KEY_INFO SubjectPublicKeyInfo;

		public uint cAttribute;

		/// <summary>
		/// Points to cAttribute consecutive 12-byte CRYPT_ATTRIBUTE entries, so cAttribute = 2
		/// spans 24 bytes.
		/// </summary>
		public  unsafe CRYPT_ATTRIBUTE* rgAttribute;
	}

	/// <summary>
	/// Two 32-bit status words, 8 bytes in all. It is embedded by value at offset 4 of
	/// CERT_CHAIN_CONTEXT, so changing its size would shift every later offset there.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=8)]
	public struct CERT_TRUST_STATUS
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint dwErrorStatus;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public uint dwInfoStatus;
	}

	/// <summary>
	/// dwType sits at 0, and the 8-byte CERT_ENHKEY_USAGE is embedded by value at 4, not
	/// referenced, giving 12.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=12)]
	public struct CERT_USAGE_MATCH
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint dwType;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public CERT_ENHKEY_USAGE Usage;
	}

	/// <summary>
	/// Four bytes: a 2-byte character union at 0 and a 2-byte Attributes word at 2.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=4)]
	public struct CHAR_INFO
	{
		/// <summary>
		/// UnicodeChar and AsciiChar share offset 0, and on little-endian x86 AsciiChar reads the
		/// low byte of UnicodeChar. Writing UnicodeChar = 0x0041 gives AsciiChar = 0x41, while
		/// writing AsciiChar leaves the high byte as it was.
		/// </summary>
		[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=2)]
		public struct nested_Char
		{
			[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
			public ushort UnicodeChar;

			[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
			public sbyte AsciiChar;
		}

		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public nested_Char Char;

		[System.Runtime.InteropServices.FieldOffsetAttribute(2)]
		public ushort Attributes;
	}

	/// <summary>
	/// Three signed 32-bit components, 12 bytes. CIEXYZTRIPLE relies on that size for its offsets.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=12)]
	public struct CIEXYZ
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public int ciexyzX;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public int ciexyzY;

		[System.Runtime.InteropServices.FieldOffsetAttribute(8)]
		public int ciexyzZ;
	}

	/// <summary>
	/// Three CIEXYZ values at 0, 12 and 24, each 12 bytes, for 36 in all.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=36)]
	public struct CIEXYZTRIPLE
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public CIEXYZ ciexyzRed;

		[System.Runtime.InteropServices.FieldOffsetAttribute(12)]
		public CIEXYZ ciexyzGreen;

		[System.Runtime.InteropServices.FieldOffsetAttribute(24)]
		public CIEXYZ ciexyzBlue;
	}

	/// <summary>
	/// cbSize, a signed format value and a pointer, each 4 bytes. The struct holds no logic linking
	/// cbSize to the data at pClipData.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=12)]
	public struct CLIPDATA
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint cbSize;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public int ulClipFmt;

		[System.Runtime.InteropServices.FieldOffsetAttribute(8)]
		public  unsafe byte* pClipData;
	}

	/// <summary>
	/// Twelve 2-byte fields placed back to back, 24 bytes. The first eight are unsigned and the
	/// last four are signed, so only those four can hold negative values.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=24)]
	public struct COLORADJUSTMENT
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public ushort caSize;

		[System.Runtime.InteropServices.FieldOffsetAttribute(2)]
		public ushort caFlags;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public ushort caIlluminantIndex;

		[System.Runtime.InteropServices.FieldOffsetAttribute(6)]
		public ushort caRedGamma;

		[System.Runtime.InteropServices.FieldOffsetAttribute(8)]
		public ushort caGreenGamma;

		[System.Runtime.InteropServices.FieldOffsetAttribute(10)]
		public ushort caBlueGamma;

		[System.Runtime.InteropServices.FieldOffsetAttribute(12)]
		public ushort caReferenceBlack;

		[System.Runtime.InteropServices.FieldOffsetAttribute(14)]
		public ushort caReferenceWhite;

		[System.Runtime.InteropServices.FieldOffsetAttribute(16)]
		public short caContrast;

		[System.Runtime.InteropServices.FieldOffsetAttribute(18)]
		public short caBrightness;

		[System.Runtime.InteropServices.FieldOffsetAttribute(20)]
		public short caColorfulness;

		[System.Runtime.InteropServices.FieldOffsetAttribute(22)]
		public short caRedGreenTint;
	}

	/// <summary>
	/// Two signed 16-bit values packed into 4 bytes.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=4)]
	public struct COMM_FAULT_OFFSETS
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public short CommOffset;

		[System.Runtime.InteropServices.FieldOffsetAttribute(2)]
		public short FaultOffset;
	}

	/// <summary>
	/// bVisible is an int, not a bool, so the struct stays blittable at 8 bytes.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=8)]
	public struct CONSOLE_CURSOR_INFO
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint dwSize;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public int bVisible;
	}

	/// <summary>
	/// Seven 4-byte fields run to offset 28, and FloatSave fills 28 to 140 (112 bytes). Segment and
	/// general registers follow in 4-byte steps up to SegSs at 200. Size=716 reserves 716 − 204 =
	/// 512 bytes from offset 204.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=716)]
	public struct CONTEXT
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint ContextFlags;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public uint Dr0;

		[System.Runtime.InteropServices.FieldOffsetAttribute(8)]
		public uint Dr1;

		[System.Runtime.InteropServices.FieldOffsetAttribute(12)]
		public uint Dr2;

		[System.Runtime.InteropServices.FieldOffsetAttribute(16)]
		public uint Dr3;

		[System.Runtime.InteropServices.FieldOffsetAttribute(20)]
		public uint Dr6;

		[System.Runtime.InteropServices.FieldOffsetAttribute(24)]
		public uint Dr7;

		[System.Runtime.InteropServices.FieldOffsetAttribute(28)]
		public FLOATING_SAVE_AREA FloatSave;

		[System.Runtime.InteropServices.FieldOffsetAttribute(140)]
		public uint SegGs;

		[System.Runtime.InteropServices.FieldOffsetAttribute(144)]
		public uint SegFs;

		[System.Runtime.InteropServices.FieldOffsetAttribute(148)]
		public uint SegEs;

		[System.Runtime.InteropServices.FieldOffsetAttribute(152)]
		public uint SegDs;

		[System.Runtime.InteropServices.FieldOffsetAttribute(156)]
		public uint Edi;

		[System.Runtime.InteropServices.FieldOffsetAttribute(160)]
		public uint Esi;

		[System.Runtime.InteropServices.FieldOffsetAttribute(164)]
		public uint Ebx;

		[System.Runtime.InteropServices.FieldOffsetAttribute(168)]
		public uint Edx;

		[System.Runtime.InteropServices.FieldOffsetAttribute(172)]
		public uint Ecx;

		[System.Runtime.InteropServices.FieldOffsetAttribute(176)]
		public uint Eax;

		[System.Runtime.InteropServices.FieldOffsetAttribute(180)]
		public uint Ebp;

		[System.Runtime.InteropServices.FieldOffsetAttribute(184)]
		public uint Eip;

		[System.Runtime.InteropServices.FieldOffsetAttribute(188)]
		public uint SegCs;

		[System.Runtime.InteropServices.FieldOffsetAttribute(192)]
		public uint EFlags;

		[System.Runtime.InteropServices.FieldOffsetAttribute(196)]
		public uint Esp;

		[System.Runtime.InteropServices.FieldOffsetAttribute(200)]
		public uint SegSs;

		/// <summary>
		/// Only the first of the 512 reserved bytes has a name. Reach the rest by taking this
		/// field's address in unsafe code and indexing below 512.
		/// </summary>
		[System.Runtime.InteropServices.FieldOffsetAttribute(204)]
		public byte ExtendedRegisters_512;
	}

	/// <summary>
	/// Signed 16-bit X at 0 and Y at 2, 4 bytes, so negative coordinates fit.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=4)]
	public struct COORD
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public short X;

		[System.Runtime.InteropServices.FieldOffsetAttribute(2)]
		public short Y;
	}

	/// <summary>
	/// Nine 4-byte fields fill offsets 0 to 36. fUnicode is a 2-byte value at 36, and Size=40
	/// leaves 2 unnamed bytes after it, keeping the total a multiple of 4.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=40)]
	public struct CREATE_PROCESS_DEBUG_INFO
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public  unsafe void* hFile;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public  unsafe void* hProcess;

		[System.Runtime.InteropServices.FieldOffsetAttribute(8)]
		public  unsafe void* hThread;

		[System.Runtime.InteropServices.FieldOffsetAttribute(12)]
		public  unsafe void* lpBaseOfImage;

		[System.Runtime.InteropServices.FieldOffsetAttribute(16)]
		public uint dwDebugInfoFileOffset;

		[System.Runtime.InteropServices.FieldOffsetAttribute(20)]
		public uint nDebugInfoSize;

		[System.Runtime.InteropServices.FieldOffsetAttribute(24)]
		public  unsafe void* lpThreadLocalBase;

		[System.Runtime.InteropServices.FieldOffsetAttribute(28)]
		public  unsafe void* lpStartAddress;

		[System.Runtime.InteropServices.FieldOffsetAttribute(32)]
		public  unsafe void* lpImageName;

		/// <summary>
		/// A ushort, not a bool, so exactly two bytes are read at offset 36.
		/// </summary>
		[System.Runtime.InteropServices.FieldOffsetAttribute(36)]
		public ushort fUnicode;
	}

	/// <summary>
	/// Three 4-byte untyped pointers at 0, 4 and 8.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=12)]
	public struct CREATE_THREAD_DEBUG_INFO
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public  unsafe void* hThread;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public  unsafe void* lpThreadLocalBase;

		[System.Runtime.InteropServices.FieldOffsetAttribute(8)]
		public  unsafe void* lpStartAddress;
	}

	/// <summary>
	/// Same five-field, 20-byte shape as CERT_CONTEXT, with pbCrlEncoded and cbCrlEncoded and a
	/// pointer to _CRL_INFO.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=20)]
	public struct CRL_CONTEXT
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint dwCertEncodingType;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public unsafe byte* pbCrlEncoded;

		[System.Runtime.InteropServices.FieldOffsetAttribute(8)]
		public uint cbCrlEncoded;

		[System.Runtime.InteropServices.FieldOffsetAttribute(12)]
		public  unsafe _CRL_INFO* pCrlInfo;

		[System.Runtime.InteropServices.FieldOffsetAttribute(16)]
		public  unsafe void* hCertStore;
	}

	/// <summary>
	/// Sixteen bytes: two uints, a pointer to HWND__ and a pointer to a string of 16-bit
	/// characters.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=16)]
	public struct CRYPTPROTECT_PROMPTSTRUCT
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint cbSize;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public uint dwPromptFlags;

		[System.Runtime.InteropServices.FieldOffsetAttribute(8)]
		public unsafe HWND__* hwndApp;

		[System.Runtime.InteropServices.FieldOffsetAttribute(12)]
		public  unsafe ushort* szPrompt;
	}

	/// <summary>
	/// An 8-bit string pointer at 0 and an 8-byte Parameters blob at 4, 12 bytes in all. It is
	/// embedded by value in CERT_PUBLIC_KEY_INFO and CRYPT_PRIVATE_KEY_INFO, whose offsets depend
	/// on this size.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=12)]
	public struct CRYPT_ALGORITHM_IDENTIFIER
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public unsafe sbyte* pszObjId;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public CRYPT_OBJID_BLOB Parameters;
	}

	/// <summary>
	/// rgValue points to cValue consecutive 8-byte CRYPT_OBJID_BLOB entries, so cValue = 3 spans 24
	/// bytes. Each blob in turn points to its own data.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=12)]
	public struct CRYPT_ATTRIBUTE
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public  unsafe sbyte* pszObjId;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public uint cValue;

		[System.Runtime.InteropServices.FieldOffsetAttribute(8)]
		public  unsafe CRYPT_OBJID_BLOB* rgValue;
	}

	/// <summary>
	/// cbData bytes sit at pbData, and cUnusedBits gives how many of those bits are unused. With
	/// cbData = 2 and cUnusedBits = 3, 16 − 3 = 13 bits remain.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=12)]
	public struct CRYPT_BIT_BLOB
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint cbData;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public  unsafe byte* pbData;

		[System.Runtime.InteropServices.FieldOffsetAttribute(8)]
		public uint cUnusedBits;
	}

	/// <summary>
	/// A byte count plus a pointer, 8 bytes. It is embedded by value in CERT_EXTENSION,
	/// CRYPT_ALGORITHM_IDENTIFIER, CRYPT_OID_INFO, CRYPT_PKCS8_IMPORT_PARAMS and
	/// CRYPT_PRIVATE_KEY_INFO, so resizing it shifts their offsets.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=8)]
	public struct CRYPT_OBJID_BLOB
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint cbData;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public  unsafe byte* pbData;
	}

	/// <summary>
	/// Pairs an 8-bit string pointer with an untyped function address. The struct carries no
	/// signature for pvFuncAddr, so calling through it needs one from the caller.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=8)]
	public struct CRYPT_OID_FUNC_ENTRY
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public  unsafe sbyte* pszOID;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public  unsafe void* pvFuncAddr;
	}

	/// <summary>
	/// dwValue, Algid and dwLength all sit at offset 16 and form a union, so writing one overwrites
	/// the others. For example, reading Algid after setting dwLength = 128 returns 128.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=28)]
	public struct CRYPT_OID_INFO
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint cbSize;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public  unsafe sbyte* pszOID;

		[System.Runtime.InteropServices.FieldOffsetAttribute(8)]
		public  unsafe ushort* pwszName;

		[System.Runtime.InteropServices.FieldOffsetAttribute(12)]
		public uint dwGroupId;

		[System.Runtime.InteropServices.FieldOffsetAttribute(16)]
		public uint dwValue;

		[System.Runtime.InteropServices.FieldOffsetAttribute(16)]
		public uint Algid;

		[System.Runtime.InteropServices.FieldOffsetAttribute(16)]
		public uint dwLength;

		/// <summary>
		/// The 8-byte blob at 20 ends the struct at 28.
		/// </summary>
		[System.Runtime.InteropServices.FieldOffsetAttribute(20)]
		public CRYPT_OBJID_BLOB ExtraInfo;
	}

	/// <summary>
	/// hCryptProv is held as a 32-bit uint, not a pointer type. Three pointers follow at 8, 12 and
	/// 16, giving 20 bytes, and both function slots are untyped void*.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=20)]
	public struct CRYPT_PKCS8_EXPORT_PARAMS
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint hCryptProv;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public uint dwKeySpec;

		[System.Runtime.InteropServices.FieldOffsetAttribute(8)]
		public  unsafe sbyte* pszPrivateKeyObjId;

		[System.Runtime.InteropServices.FieldOffsetAttribute(12)]
		public  unsafe void* pEncryptPrivateKeyFunc;

		[System.Runtime.InteropServices.FieldOffsetAttribute(16)]
		public  unsafe void* pVoidEncryptFunc;
	}

	/// <summary>
	/// The PrivateKey blob takes 0 to 8, and four untyped pointers follow at 8, 12, 16 and 20, for
	/// 24 bytes.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=24)]
	public struct CRYPT_PKCS8_IMPORT_PARAMS
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public CRYPT_OBJID_BLOB PrivateKey;

		[System.Runtime.InteropServices.FieldOffsetAttribute(8)]
		public  unsafe void* pResolvehCryptProvFunc;

		[System.Runtime.InteropServices.FieldOffsetAttribute(12)]
		public  unsafe void* pVoidResolveFunc;

		[System.Runtime.InteropServices.FieldOffsetAttribute(16)]
		public  unsafe void* pDecryptPrivateKeyFunc;

		[System.Runtime.InteropServices.FieldOffsetAttribute(20)]
		public  unsafe void* pVoidDecryptFunc;
	}

	/// <summary>
	/// Offsets trace as Version (4) + Algorithm (12) = 16 for PrivateKey, then + 8 = 24 for
	/// pAttributes, then + 4 = 28.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=28)]
	public struct CRYPT_PRIVATE_KEY_INFO
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint Version;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public CRYPT_ALGORITHM_IDENTIFIER Algorithm;

		[System.Runtime.InteropServices.FieldOffsetAttribute(16)]
		public CRYPT_OBJID_BLOB PrivateKey;

		[System.Runtime.InteropServices.FieldOffsetAttribute(24)]
		public  unsafe _CRYPT_ATTRIBUTES* pAttributes;
	}

	/// <summary>
	/// Four unsigned 32-bit fields, 16 bytes.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=16)]
	public struct CSPLATFORM
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint dwPlatformId;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public uint dwVersionHi;

		[System.Runtime.InteropServices.FieldOffsetAttribute(8)]
		public uint dwVersionLo;

		[System.Runtime.InteropServices.FieldOffsetAttribute(12)]
		public uint dwProcessorArch;
	}

	/// <summary>
	/// Two uints and an untyped pointer, 12 bytes.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=12)]
	public struct CS_STUB_INFO
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint WireCodeset;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public uint DesiredReceivingCodeset;

		[System.Runtime.InteropServices.FieldOffsetAttribute(8)]
		public  unsafe void* CSArrayInfo;
	}

	/// <summary>
	/// Two buffers are each described by a pointer and a count: pbCtlEncoded and cbCtlEncoded at 4
	/// and 8, and pbCtlContent and cbCtlContent at 24 and 28. The handles between them are untyped,
	/// and the eight 4-byte fields give 32 bytes.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=32)]
	public struct CTL_CONTEXT
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint dwMsgAndCertEncodingType;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public  unsafe byte* pbCtlEncoded;

		[System.Runtime.InteropServices.FieldOffsetAttribute(8)]
		public uint cbCtlEncoded;

		[System.Runtime.InteropServices.FieldOffsetAttribute(12)]
		public  unsafe _CTL_INFO* pCtlInfo;

		[System.Runtime.InteropServices.FieldOffsetAttribute(16)]
		public  unsafe void* hCertStore;

		[System.Runtime.InteropServices.FieldOffsetAttribute(20)]
		public  unsafe void* hCryptMsg;

		[System.Runtime.InteropServices.FieldOffsetAttribute(24)]
		public  unsafe byte* pbCtlContent;

		[System.Runtime.InteropServices.FieldOffsetAttribute(28)]
		public uint cbCtlContent;
	}

	/// <summary>
	/// Strings here are 8-bit (sbyte*). CURRENCYFMTW has identical offsets with 16-bit (ushort*)
	/// strings, so a change to one should be mirrored in the other.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=32)]
	public struct CURRENCYFMTA
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint NumDigits;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public uint LeadingZero;

		[System.Runtime.InteropServices.FieldOffsetAttribute(8)]
		public uint Grouping;

		[System.Runtime.InteropServices.FieldOffsetAttribute(12)]
		public  unsafe sbyte* lpDecimalSep;

		[System.Runtime.InteropServices.FieldOffsetAttribute(16)]
		public  unsafe sbyte* lpThousandSep;

		[System.Runtime.InteropServices.FieldOffsetAttribute(20)]
		public uint NegativeOrder;

		[System.Runtime.InteropServices.FieldOffsetAttribute(24)]
		public uint PositiveOrder;

		[System.Runtime.InteropServices.FieldOffsetAttribute(28)]
		public  unsafe sbyte* lpCurrencySymbol;
	}

	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=32)]
	public struct CURRENCYFMTW
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint NumDigits;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public uint LeadingZero;

		[System.Runtime.InteropServices.FieldOffsetAttribute(8)]
		public uint Grouping;

		[System.Runtime.InteropServices.FieldOffsetAttribute(12)]
		public  unsafe ushort* lpDecimalSep;

		[System.Runtime.InteropServices.FieldOffsetAttribute(16)]
		public  unsafe ushort* lpThousandSep;

		[System.Runtime.InteropServices.FieldOffsetAttribute(20)]
		public uint NegativeOrder;

		[System.Runtime.InteropServices.FieldOffsetAttribute(24)]
		public uint PositiveOrder;

		[System.Runtime.InteropServices.FieldOffsetAttribute(28)]
		public  unsafe ushort* lpCurrencySymbol;
	}

	/// <summary>
	/// int64 overlays Lo at offset 0 and Hi at offset 4. On little-endian x86, int64 = Hi × 2^32 +
	/// Lo, so Hi = 1 and Lo = 5 give 4294967301. Lo is unsigned, so the sign is carried only by Hi.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=8)]
	public struct CY {

		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public System.Int64 int64;

		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint Lo;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public int Hi;
	}

	/// <summary>
	/// Overlapping views: signscale at 2 covers scale (byte 2) and sign (byte 3), and Lo64 at 8
	/// covers Lo32 (8) and Mid32 (12). Hi32 sits between them at 4.
	/// </summary>
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit, Size=16)]
	public struct DECIMAL
	{
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public ushort wReserved;

		[System.Runtime.InteropServices.FieldOffsetAttribute(2)]
		public byte scale;

		[System.Runtime.InteropServices.FieldOffsetAttribute(3)]
		public byte sign;

		/// <summary>
		/// On little-endian x86, signscale = sign × 256 + scale, so scale = 2 with sign = 0x80
		/// reads as 0x8002 (32770).
		/// </summary>
		[System.Runtime.InteropServices.FieldOffsetAttribute(2)]
		public ushort signscale;

		[System.Runtime.InteropServices.FieldOffsetAttribute(4)]
		public uint Hi32;

		[System.Runtime.InteropServices.FieldOffsetAttribute(8)]
		public uint Lo32;

		[System.Runtime.InteropServices.FieldOffsetAttribute(12)]
		public uint Mid32;

		/// <summary>
		/// Lo64 = Mid32 × 2^32 + Lo32, so Lo32 = 1 and Mid32 = 2 read back as 8589934593. Hi32 is
		/// not part of this view.
		/// </summary>
		[System.Runtime.InteropServices.FieldOffsetAttribute(8)]
		public ulong Lo64;
	}

	/// <summary>
	/// Values 0 through 4 name the kinds, and DESCKIND_MAX = 5 is one past the last, usable as an
	/// exclusive bound.
	/// </summary>
	public enum DESCKIND
	{

		/// <summary>
		/// DESCKIND_NONE -> 0
		/// </summary>
		DESCKIND_NONE = 0,

		/// <summary>
		/// DESCKIND_FUNCDESC -> 1
		/// </summary>
		DESCKIND_FUNCDESC = 1,

		/// <summary>
		/// DESCKIND_VARDESC -> 2
		/// </summary>
		DESCKIND_VARDESC = 2,

		/// <summary>
		/// DESCKIND_TYPECOMP -> 3
		/// </summary>
		DESCKIND_TYPECOMP = 3,

		/// <summary>
		/// DESCKIND_IMPLICITAPPOBJ -> 4
		/// </summary>
		DESCKIND_IMPLICITAPPOBJ = 4,

		/// <summary>
		/// DESCKIND_MAX -> 5
		/// </summary>
		DESCKIND_MAX = 5,
	}
}
