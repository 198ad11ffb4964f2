/*
 * Declares a single test that tells whether a height value is invalid.
 */
namespace FOG.Project.Network.Assign
{
    public interface IHeightValidator
    {
        bool IsHeightInvalid( double height );
    }
}
