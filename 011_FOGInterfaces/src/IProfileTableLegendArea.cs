/*
 * Vertical table legend area with a maximum text length and a terminator string for text that does
 * not fit.
 */
using System;

namespace FOG.Interfaces
{
    public interface IProfileTableLegendArea : IProfileTableArea, IVerticalArea
    {
        String NotEnoughSpaceTerminator { get; }

        Int32 MaxTextLength { get; }
    }
}
