using System.Runtime.InteropServices;

// ReSharper disable once CheckNamespace

namespace Win32API
{
    /// <summary>
    /// Turns managed delegates into raw native function pointers for Windows APIs that take a
    /// callback address. Each delegate type has its own pair: a private kernel32 import and a
    /// public DelegateToPtr wrapper. A new callback type needs both halves, because the marshaler
    /// builds the thunk from the declared parameter type.
    /// </summary>
    internal class Helpers
    {
        #region DelegateToPtr
        /// <summary>
        /// Every import in this region binds the same kernel32 export, lstrcpyn, and differs only
        /// in the type of its first parameter. That parameter is marshaled as a function pointer,
        /// so native code receives the address of the runtime-generated thunk in the destination
        /// slot. With a maximum length of zero, lstrcpyn copies nothing and returns its destination
        /// argument unchanged, so the thunk address comes back as the return value. The source is
        /// never read in that case, which is why null is passed for it.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate1 d, void* pSrc, int maxLength);

        /// <summary>
        /// A separate overload per delegate type is needed because the thunk's native signature and
        /// calling convention come from the delegate type. Unless the type carries
        /// UnmanagedFunctionPointer, the thunk uses the platform default, which is stdcall on
        /// 32-bit Windows. Passing a delegate through an overload of a different type is not
        /// possible; the compiler picks the overload by the argument's static type.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate2 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate3 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] MMIOPROC d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate4 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] RPCNOTIFICATION_ROUTINE d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] RPC_CLIENT_ALLOC d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] RPC_CLIENT_FREE d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate5 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate6 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate7 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate8 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate9 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate10 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate11 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate12 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate13 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate14 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate15 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate16 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate17 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate18 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate19 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate20 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate21 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate22 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate23 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate24 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate25 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate26 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate27 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate28 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate29 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate30 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate31 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] RPC_IF_CALLBACK_FN d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate32 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate33 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate34 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate35 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate36 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate37 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate38 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate39 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate40 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate41 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate42 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate43 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate44 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate45 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate46 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate47 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate48 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate49 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate50 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate51 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate52 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate53 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] TIMECALLBACK d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate54 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate55 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate56 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate57 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate58 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate59 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate60 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate61 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate62 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate63 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate64 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate65 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate66 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate67 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate68 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate69 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate70 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate71 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate72 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate73 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate74 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate75 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate76 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate77 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate78 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate79 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate80 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate81 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate82 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate83 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate84 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] RPC_OBJECT_INQ_FN d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] RPC_FORWARD_FUNCTION d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate85 d, void* pSrc, int maxLength);

        [DllImport("kernel32", EntryPoint = "lstrcpyn")]
        static extern unsafe void* lstrcpyn([MarshalAs(UnmanagedType.FunctionPtr)] GeneratedDelegate86 d, void* pSrc, int maxLength);


        /// <summary>
        /// Returns the native entry point for d. The pointer refers to a thunk in unmanaged memory,
        /// so garbage collection never moves it. The marshaler does not keep d reachable after this
        /// call returns, though. The caller must hold a reference to d, in a field or with
        /// GC.KeepAlive after the last native use, for as long as native code may call the pointer.
        /// Once d has been collected, calling the pointer is undefined behaviour. Every overload
        /// below follows the same rule.
        /// </summary>
        public static unsafe void* DelegateToPtr(GeneratedDelegate1 d)
        {
            // A zero length turns lstrcpyn into a pass-through: the thunk address handed in as the
            // destination is returned as the result, and no memory is touched.
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate2 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate3 d)
        {
            return lstrcpyn(d, null, 0);

        }
        /// <summary>
        /// An I/O procedure given to the multimedia file functions can be called on every later
        /// file operation that uses it, not only during installation. The delegate therefore has to
        /// stay referenced until the procedure is removed again.
        /// </summary>
        public static unsafe void* DelegateToPtr(MMIOPROC d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate4 d)
        {
            return lstrcpyn(d, null, 0);

        }
        /// <summary>
        /// An RPC notification routine runs asynchronously, after the call that registered it has
        /// already returned. The delegate therefore has to stay referenced beyond that call, until
        /// the notification has fired or the registration is cancelled.
        /// </summary>
        public static unsafe void* DelegateToPtr(RPCNOTIFICATION_ROUTINE d)
        {
            return lstrcpyn(d, null, 0);

        }
        /// <summary>
        /// Allocation and free callbacks handed to the RPC runtime can be invoked during any later
        /// call that uses them. Both delegates need to stay reachable for the whole time they are
        /// registered.
        /// </summary>
        public static unsafe void* DelegateToPtr(RPC_CLIENT_ALLOC d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(RPC_CLIENT_FREE d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate5 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate6 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate7 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate8 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate9 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate10 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate11 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate12 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate13 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate14 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate15 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate16 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate17 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate18 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate19 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate20 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate21 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate22 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate23 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate24 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate25 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate26 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate27 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate28 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate29 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate30 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate31 d)
        {
            return lstrcpyn(d, null, 0);

        }
        /// <summary>
        /// An interface security callback is invoked on incoming calls for as long as the interface
        /// is registered. The delegate therefore has to outlive that registration, not just this
        /// conversion.
        /// </summary>
        public static unsafe void* DelegateToPtr(RPC_IF_CALLBACK_FN d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate32 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate33 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate34 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate35 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate36 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate37 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate38 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate39 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate40 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate41 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate42 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate43 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate44 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate45 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate46 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate47 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate48 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate49 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate50 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate51 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate52 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate53 d)
        {
            return lstrcpyn(d, null, 0);

        }
        /// <summary>
        /// A timer callback can fire on a system thread at any moment until the timer is killed,
        /// including while the managed code that set it is busy elsewhere. The delegate must stay
        /// reachable until after the kill call has returned, or a pending tick may jump into a
        /// freed thunk.
        /// </summary>
        public static unsafe void* DelegateToPtr(TIMECALLBACK d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate54 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate55 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate56 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate57 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate58 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate59 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate60 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate61 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate62 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate63 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate64 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate65 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate66 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate67 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate68 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate69 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate70 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate71 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate72 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate73 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate74 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate75 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate76 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate77 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate78 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate79 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate80 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate81 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate82 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate83 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate84 d)
        {
            return lstrcpyn(d, null, 0);

        }
        /// <summary>
        /// An object-inquiry function is called by the RPC runtime whenever it needs an object's
        /// type, long after this conversion. The delegate has to stay referenced for as long as the
        /// function is registered.
        /// </summary>
        public static unsafe void* DelegateToPtr(RPC_OBJECT_INQ_FN d)
        {
            return lstrcpyn(d, null, 0);

        }
        /// <summary>
        /// A forwarding function is called by the RPC runtime while it resolves incoming requests,
        /// for as long as it is registered. The delegate has to stay referenced for that whole
        /// period.
        /// </summary>
        public static unsafe void* DelegateToPtr(RPC_FORWARD_FUNCTION d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate85 d)
        {
            return lstrcpyn(d, null, 0);

        }
        public static unsafe void* DelegateToPtr(GeneratedDelegate86 d)
        {
            return lstrcpyn(d, null, 0);

        }
        #endregion
    }
}
