/*
 * Horizontal text alignment, with Center as 0 and so the default value.
 */
namespace FOG.Interfaces.Settings
{
    public enum TypeTextAlignment
    {
        Center = 0,//0
        Left = 1,//1
        Right = 2,//2
    }
}
