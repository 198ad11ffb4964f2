/*
 * Legend table drawer that receives its area and reports both the width and the height it
 * requires.
 */
using System;

namespace FOG.Interfaces
{
    public interface IProfileTableLegendAreaDrawer : IProfileTableAreaDrawer
    {
        void Initialize(IProfileTableLegendArea parentArea);
        Int32 GetRequiredWidth(ISimpleDrawer simpleDrawer);
    }
}
