/*
 * Area that reports the width it requires, measured with a drawer.
 */
using System;

namespace FOG.Interfaces
{
    public interface IVerticalArea
    {
        Int32 GetRequiredWidth(ISimpleDrawer simpleDrawer);
    }
}
