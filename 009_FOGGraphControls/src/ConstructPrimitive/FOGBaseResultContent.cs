/*
 * Base class with no members; the derived content classes carry the actual values.
 */
namespace FOG.GraphControls.ConstructPrimitive
{

    internal class FOGBaseResultContent : FOG.Interfaces.IFOGBaseResultContent
    {
    }
}
