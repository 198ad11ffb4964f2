/*
 * Read-only pair of a feature id and its error text.
 */
namespace FOG.Interfaces
{
    public interface IAreaAssignmentError
    {
        string FeatureId { get; }
        string ErrorText { get; }
    }
}
