/*
 * Holds only the COM ProgID string of the Mouse group-type combo box.
 */
namespace FOG.Extension.Network
{
    internal class MouseGroupTypeComboboxProxy
    {

        public const string PROG_ID = "FOG.Project.FOG4Mouse.Commands.MouseGroupTypeCombobox";
    }
}
