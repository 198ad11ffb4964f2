using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Results
{
    /// <summary>
    /// Registers the shared results layers command under this extension's own COM identity and command name.
    /// </summary>
    [Guid("205565e9-801a-489a-979b-364a830e5be0")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("Fog.HystemExtran.Extension.Results.ResultsLayersCommand")]
    public sealed class ResultsLayersCommand : Fog.Extension.Results.ResultsLayersCommand
    {
        public ResultsLayersCommand()
        {
            // Command name must be unique per extension.
            CommandName = "Fog_HystemExtran_Extension_Results_ResultsLayersCommand";
        }
    }
}
