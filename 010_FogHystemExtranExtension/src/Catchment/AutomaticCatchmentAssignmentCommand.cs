using System;
using FOG.Interfaces;
using Fog.Interfaces.DrainageSystems;
using CalveNia.ModelControl.Entities.ControlInformation;
using ESRI.ArcGIS.Geodatabase;
using CalveNia.ModelControl.Interfaces;
using FOG.Common.ArcGisSystem;
using CalveNia.ModelControl.Entities.DataObject.Generator;
using CalveNia.ModelControl.Interfaces.DBStructure;
using CalveNia.ModelControl.Entities.ControlInformation.Catchment;
using Fog.Extension.Dialog;
using CalveNia.ModelControl.Entities;
using Fog.Extension.Impl;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.SystemUI;
using ESRI.ArcGIS.Carto;
using Fog.HystemExtran.Extension.Editor;
using Fog.HystemExtran.Extension.Properties;
using Fog.HystemExtran.Extension.Projects;
using System.Windows.Forms;
using Fog.Common;
using Fog.HystemExtran.Extension.Settings;
using FOG.Project.Common;
using Fog.Extension.Errorlogging;

namespace Fog.HystemExtran.Extension.Catchment {
////////////////////
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true), ProgId("Fog.HystemExtran.Extension.Catchment.AutomaticCatchmentAssignmentCommand")]
    [Guid("dddf45fb-e7bb-436b-a77f-de396a4e9951")]    
    public sealed class AutomaticCatchmentAssignmentCommand : Fog.Extension.Catchment.AutomaticCatchmentAssignmentCommand {

        /// <summary>
        /// The shared automatic catchment assignment does all the work; this class only supplies
        /// its own COM identity and command name, which must not change once registered.
        /// </summary>
        public AutomaticCatchmentAssignmentCommand()
            : base() {
            CommandName = "Fog_HystemExtran_Extension_Catchment_AutomaticCatchmentAssignmentCommand";
        }

    }

}
