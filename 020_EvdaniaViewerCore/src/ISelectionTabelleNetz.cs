/*
 * Pairs filtering the table with selecting in the net, each returning a bool.
 */
namespace Evdania.Viewer.Core
{
    public interface ISelectionTabelleNetz
    {
        bool FilterTabelle();
        bool SelectNetz();
    }

}
