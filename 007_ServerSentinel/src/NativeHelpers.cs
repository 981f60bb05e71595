/*
 * Provides a sign-bit test for Int32 and pointer arithmetic that picks 32- or 64-bit math from the
 * process pointer size.
 */
using System;
using System.Runtime.InteropServices;

internal static class NativeHelpers
{
    public static bool IsNonNegative(int iValue)
    {
        return (iValue & int.MinValue) == 0;
    }

    internal static IntPtr OffsetPointer(IntPtr pPointer, uint uiOffset)
    {
        if (Marshal.SizeOf(typeof(IntPtr)) == Marshal.SizeOf(typeof(uint)))
        {
            return new IntPtr(pPointer.ToInt32() + (int)uiOffset);
        }
        return new IntPtr(pPointer.ToInt64() + uiOffset);
    }
}
