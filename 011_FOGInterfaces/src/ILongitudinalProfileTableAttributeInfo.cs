/*
 * Read-only description of a profile table attribute: key, element and GUI names, units,
 * separator, and whether it is reversible.
 */
namespace FOG.Interfaces
{
  public interface ILongitudinalProfileTableAttributeInfo
  {
    string KeyName { get; }

    string FogElementName { get; }

    string GuiName { get; }

    string Units { get; }

    string Separator { get; }

    bool IsReversible { get; }
  }
}
