/*
 * Exposes the automatic catchment assignment command of the shared Fog.Extension.Catchment base as
 * its own COM class, with a ProgId and Guid in this namespace; all of its behaviour comes from the
 * base class.
 */
using System;
using FOG.Interfaces;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common.ArcGisSystem;
using Fog.Extension.Impl;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.Carto;
using Fog.HystemExtran.Extension.Properties;
using System.Windows.Forms;

namespace Fog.HystemExtran.Extension.Catchment {
////////////////////
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true), ProgId("Fog.HystemExtran.Extension.Catchment.AutomaticCatchmentAssignmentCommand")]
    [Guid("dddf45fb-e7bb-436b-a77f-de396a4e9951")]    
    public sealed class AutomaticCatchmentAssignmentCommand : Fog.Extension.Catchment.AutomaticCatchmentAssignmentCommand {

        public AutomaticCatchmentAssignmentCommand()
            : base() {
            // The command name is the ProgId with its dots turned into underscores.
            CommandName = "Fog_HystemExtran_Extension_Catchment_AutomaticCatchmentAssignmentCommand";
        }

    }

}
