/*
 * Ordered list of labelled axis marks, filled from a point and a label, from one mark or from
 * another array, and read by index or through Get. GetMaxSignedGabarite returns a Size measured
 * with a font against a template Graphics.
 */
using System;
using System.Drawing;

namespace FOG.Interfaces
{
    public interface ISignedAxisMarkArray
    {
        Int32 Count { get; }

        void Add(Int32 point, String label);
        void Add(ISignedMark signedMark);
        void Add(ISignedAxisMarkArray signedMarks);

        ISignedMark Get(Int32 index);

        void Clear();

        Size GetMaxSignedGabarite(Font font, Graphics templateGraphics);

        ISignedMark this[int index]
        {
            get;
            set;
        }
    }
}
