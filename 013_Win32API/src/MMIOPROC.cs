/*
 * Declares a callback signature that takes a byte pointer, an unsigned word and two integers, and
 * returns an integer.
 */
namespace Win32API {
    public unsafe delegate int MMIOPROC(sbyte* arg1, uint arg2, int arg3, int arg4);
}
