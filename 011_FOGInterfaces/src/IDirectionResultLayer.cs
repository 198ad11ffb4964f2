/*
 * Result layer settings: the direction field name and whether direction is shown.
 */
namespace FOG.Interfaces
{
    public interface IDirectionResultLayer
    {
        string LogicalDirectionField { get; set; }
        bool ShowDirection { get; set; }
    }
}
