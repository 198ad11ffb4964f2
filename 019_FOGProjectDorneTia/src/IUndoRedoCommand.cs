/*
 * Declares a command with Do and Undo, each returning a bool.
 */
namespace FOG.Project.DorneTia
{
  public interface IUndoRedoCommand
  {
    bool Do();
    bool Undo();
  }
}
