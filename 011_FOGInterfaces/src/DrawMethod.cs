/*
 * Callback signature that receives an ISimpleDrawer to draw with.
 */
namespace FOG.Interfaces
{
    public delegate void DrawMethod(ISimpleDrawer drawer);
}
