/*
 * Describes a table row whose cells come from named fields of one element of an object. The values
 * are fetched through a values provider using the row's name, element name and field names.
 */
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project
{
  public abstract class ProfileObjectPropertiesRowInfo : BaseProfileTableRowInfo, IProfileObjectPropertyRowInfo
  {

    public ProfileObjectPropertiesRowInfo(string name, string caption, string units, string elementName, params string[] fieldNames)
      : base(name, caption, units)
    {
      ElementName = elementName;
      FieldNames = fieldNames;
      Separator = TABLE_EMPTY_VALUE;
    }

    public string ElementName { get; set; }

    public string Separator { get; set; }

    public string[] FieldNames { get; set; }

    protected virtual object[] GetValues(IConstructObject ownerObject, ILongitudinalProfileValuesProvider valuesProvider)
    {
      // An exception from the provider yields an empty array, just as a null result does, and
      // callers treat that as no value.
      try
      {
        object[] values = valuesProvider.GetValues(ownerObject, Name, ElementName, FieldNames);
        return values ?? new object[0];
      }
      catch
      {
        return new object[0];
      }
    }

    protected object GetUnformattedValues(IConstructObject ownerObject, ILongitudinalProfileValuesProvider valuesProvider, string fieldName)
    {
      try
      {
        // Returns null if the provider throws.
        return valuesProvider.GetUnformattedValues(ownerObject, Name, ElementName, fieldName);
      }
      catch
      {
        return null;
      }
    }
  }
}
