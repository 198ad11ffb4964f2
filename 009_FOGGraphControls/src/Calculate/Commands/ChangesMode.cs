/*
 * Internal enum with two modes, Add and Replace, for applying changes.
 */
namespace FOG.GraphControls.Calculate.Commands
{
    internal enum ChangesMode
    {
        Add,
        Replace
    }
}
