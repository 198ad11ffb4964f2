/*
 * Callback signature that carries a field name and an untyped object value.
 */
namespace FOG.Interfaces
{
    public delegate void ChangeGroupValueEventHandler(string field, object value);
}
