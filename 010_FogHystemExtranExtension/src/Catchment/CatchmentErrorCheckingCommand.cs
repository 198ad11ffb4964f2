/*
 * Exposes the base catchment error checking command as a COM class of this namespace with its own
 * ProgId and Guid; the constructor only sets the matching command name, so the checking itself is
 * entirely inherited.
 */
using System;
using Fog.Extension.Impl;
using FOG.Interfaces;
using Fog.HystemExtran.Extension.Properties;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Framework;
using System.Runtime.InteropServices;
using Fog.Extension.Impl;
using FOG.Common.ArcGisSystem;

namespace Fog.HystemExtran.Extension.Catchment {
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true), ProgId("Fog.HystemExtran.Extension.Catchment.CatchmentErrorCheckingCommand")]
    [Guid("818db7b1-9a58-4a44-9ea0-687221d8c3e1")]    
    public sealed class CatchmentErrorCheckingCommand : Fog.Extension.Catchment.CatchmentErrorCheckingCommand {

        public CatchmentErrorCheckingCommand()
            : base() {
            CommandName = "Fog_HystemExtran_Extension_Catchment_CatchmentErrorCheckingCommand";
        }

    }

}
