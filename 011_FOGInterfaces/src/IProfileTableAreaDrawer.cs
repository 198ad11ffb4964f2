/*
 * Table area drawer that reports its required height, using the simple drawer passed in.
 */
using System;

namespace FOG.Interfaces
{
    public interface IProfileTableAreaDrawer : IProfileAreaDrawer
    {
        Int32 GetRequiredHeight(ISimpleDrawer simpleDrawer);
    }
}
