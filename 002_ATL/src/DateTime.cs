/*
 * Declares an opaque 8-byte native value with no managed fields. Copying and release work through
 * pointers and are forwarded to the Module1 helpers aye and ayt.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 8), MiscellaneousBits(0x40), NativeCppClass, DebugInfoInPDB]
internal struct DateTime
{
    [SpecialName]
    public static unsafe void CopyDateTime(DateTime* target, DateTime* source)
    {
        Module1.aye(target, source);
    }

    [SpecialName]
    public static unsafe void ReleaseDateTime(DateTime* value)
    {
        Module1.ayt(value);
    }
}
