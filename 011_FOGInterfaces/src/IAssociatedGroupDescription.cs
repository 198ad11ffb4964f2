/*
 * A named group's field pairs, read by index alongside FieldAssociationsCount, plus an association
 * type.
 */
namespace FOG.Interfaces
{
    public interface IAssociatedGroupDescription
    {
        string GroupName { get; }
        int FieldAssociationsCount { get; }
        string GetField(int index);
        string GetAssociatedField(int index);
        fogGroupAssociationType AssociatedType { get; }
    }
}
