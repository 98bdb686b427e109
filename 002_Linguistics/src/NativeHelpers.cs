/*
 * Declares the native entry points that the spell-check classes call, and turns C strings returned
 * by native code into .NET strings. ConvertUTF8 reads a zero-terminated byte string as UTF-8 or
 * ANSI. GetCStrData pulls a data pointer out of a native string structure at a fixed offset.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

internal class NativeHelpers
{
    /// <summary>
    /// Each import uses the C calling convention and records the native error code, which
    /// Marshal.GetLastWin32Error can read afterwards; SuppressUnmanagedCodeSecurity skips the
    /// security stack walk on each call.
    /// </summary>
    [DllImport("NsSemSDK", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe NsSemSDK.ISpellCheck* dx(NsSemSDK.IDestructible* p0, int p1);

    [DllImport("NsSemSDK", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe NsSemSDK.IDestructible* dy(sbyte* p0);

    [DllImport("NsSemSDK", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void dz(sbyte* p0);

    [DllImport("NsSemSDK", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ea(sbyte* p0);

    [DllImport("NsSemSDK", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void delete(void* p0);

    internal static unsafe string ConvertUTF8(sbyte* cstr, [MarshalAs(UnmanagedType.U1)] bool bEncode)
    {
        int i;
        sbyte* ptr;
        // Returned as is when cstr is null, so callers get the text <NULL> instead of an
        // exception.
        string result = "<NULL>";

        if (cstr != null)
        {
            if (bEncode)
            {
                ptr = cstr;
                // Walks ptr to the terminating zero byte; an empty string leaves ptr at cstr,
                // which gives a length of zero and an empty result.
                if (*cstr != 0)
                {
                    do
                    {
                        ptr++;
                    }
                    while (*ptr != 0);
                }

                // Byte count without the terminator: for "hi" followed by a zero byte, ptr stops
                // two bytes in, so num is 2.
                int num = (int)(ptr - cstr);
                byte[] array = new byte[num];
                i = 0;

                if (0 < num)
                {
                    do
                    {
                        array[i] = (byte)cstr[i];
                        i++;
                    }
                    while (i < num);
                }

                result = Encoding.UTF8.GetString(array);
                return result;
            }

            // Without bEncode the bytes are read in the system ANSI code page instead of as UTF-8.
            result = Marshal.PtrToStringAnsi((IntPtr)cstr)!;
        }

        return result;
    }

    internal static unsafe sbyte* GetCStrData(GalroTia.Linguistics.CStr* t)
    {
        // Reads the int stored four bytes into the structure and treats it as the address of the
        // character data.
        return (sbyte*)*(int*)((nint)t + 4);
    }
}
