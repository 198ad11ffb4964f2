/*
 * Callback signature that passes a short type code and a guid string.
 */
namespace FOG.Interfaces
{
    public delegate void DatasetChanged(short type, string guid);
}
