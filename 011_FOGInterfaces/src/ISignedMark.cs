/*
 * Integer axis mark position paired with its label text.
 */
using System;

namespace FOG.Interfaces
{
    public interface ISignedMark
    {
        Int32 Mark { get; set; }

        String Label { get; set; }
    }
}
