/*
 * Holds the data representation mode of a profile table row.
 */
namespace FOG.Interfaces
{
    public interface IProfileTableRowSettings
    {
        RowDataRepresentationMode DataRepresentation { get; set; }
    }
}
