/*
 * Profile dialog commands plus the current project and a table visibility flag, both settable.
 */
namespace FOG.Interfaces
{
  public interface ILongitudalProfileDialog : ILongitudalProfileDialogCommands
  {
    ICalveNia CurrentProject { get; set; }

    bool IsTableVisible { get; set; }
  }
}
