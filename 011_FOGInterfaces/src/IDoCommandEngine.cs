/*
 * Engine entry point taking an IDoCommand and a scaling flag.
 */
namespace FOG.Interfaces
{
    public interface IDoCommandEngine
    {
        void DoCommand(IDoCommand command, bool scaling);
    }
}
