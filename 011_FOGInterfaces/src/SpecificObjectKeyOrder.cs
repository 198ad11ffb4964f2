/*
 * Order of the two parts of an object key: GUID then id, or id then GUID.
 */
namespace FOG.Interfaces
{
    public enum SpecificObjectKeyOrder
    {
        GUID_ID = 0,
        ID_GUID = 1
    }
}
