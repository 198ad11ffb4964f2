/*
 * Symbol shapes 0 to 3. Line, Pawn and SymbolPolygon are aliases, so Line means no symbol at all.
 */
namespace FOG.Interfaces.Settings
{
    public enum TypeSymbol
    {
        NoSymbol = 0,//0
        Square = 1,//1
        Circle = 2,//2
        Cross = 3,//3
        // other spellings the callers use
        SymbolCross = Cross,
            Line = NoSymbol, Pawn = Circle, SymbolPolygon = Square,
    }
}
