/*
 * Chooses what a table copy takes: all, as seen, or selected cells.
 */
namespace Evdania.Viewer.Core
{
    public enum MyCopyTableKind
    {
        All,
        AsSeen,
        SelectedCells
    }
}
