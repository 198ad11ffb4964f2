/*
 * Wraps a native 4-byte string handle as an opaque struct. Copying and disposal work through
 * pointers and are forwarded to the Module1 helpers ayp and ayf.
 */
namespace ATL
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;
    using Microsoft.VisualC;

    [StructLayout(LayoutKind.Sequential, Size = 4), NativeCppClass, DebugInfoInPDB, MiscellaneousBits(0x40)]
    internal struct AtlStringHandle
    {
        [SpecialName]
        public static unsafe void CopyFromString(AtlStringHandle* target, AtlStringHandle* source)
        {
            Module1.ayp(target, source);
        }

        [SpecialName]
        public static unsafe void DisposeString(AtlStringHandle* str)
        {
            Module1.ayf(str);
        }
    }
}
