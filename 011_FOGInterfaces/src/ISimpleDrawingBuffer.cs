/*
 * Disposable buffer that exposes a drawer and the visible part of its rectangle.
 */
using System;
using System.Drawing;

namespace FOG.Interfaces
{
    public interface ISimpleDrawingBuffer : IDisposable
    {
        ISimpleDrawer Drawer { get; }
        Rectangle VisibleRectanglePart { get; }
    }
}
