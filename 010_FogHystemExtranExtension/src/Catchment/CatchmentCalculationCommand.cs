/*
 * Exposes the base catchment calculation command as a COM class of this namespace with its own
 * ProgId and Guid; the constructor only sets the matching command name, and everything else is
 * inherited.
 */
using System;
using Fog.Extension.Impl;
using Fog.HystemExtran.Extension.Properties;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using System.Runtime.InteropServices;

namespace Fog.HystemExtran.Extension.Catchment {
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true), ProgId("Fog.HystemExtran.Extension.Catchment.CatchmentCalculationCommand")]
    [Guid("69502a01-57f0-456d-8f81-2e4129efa03a")]
    public sealed class CatchmentCalculationCommand : Fog.Extension.Catchment.CatchmentCalculationCommand {

        public CatchmentCalculationCommand()
            : base() {
            CommandName = "Fog_HystemExtran_Extension_Catchment_CatchmentCalculationCommand";
        }

    }
}
