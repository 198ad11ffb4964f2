/*
 * Gives the shared command that inserts a profile into the layout view this extension's COM Guid,
 * ProgId and command name, with no other changes.
 */
using System;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.LongitudinalProfile
{
    [Guid("9918b77d-7d7d-4e1a-90e7-6879bca3498f")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Extension.LongitudinalProfile.InsertProfileToLayoutViewCommand")]
    [ComVisible(true)]
    public sealed class InsertProfileToLayoutViewCommand : Fog.Extension.LongitudinalProfile.InsertProfileToLayoutViewCommand
    {
        public InsertProfileToLayoutViewCommand()
        {
            // The name is the namespace and class name with dots replaced by underscores.
            CommandName = "Fog_HystemExtran_Extension_LongitudinalProfile_InsertProfileToLayoutViewCommand";
        }
    }
}
