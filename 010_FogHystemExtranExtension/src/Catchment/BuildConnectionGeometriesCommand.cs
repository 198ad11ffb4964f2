/*
 * Adds a command that builds connection geometries for the catchments of the current project. The
 * constructor sets the bitmap, the localized caption texts and the command name. A click hands the
 * work to the project's catchment structure. A user cancel becomes an info message, and any other
 * exception becomes an error message showing its full text.
 */
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using Fog.Extension.Impl;
using Fog.HystemExtran.Extension.Catchment;
using Fog.HystemExtran.Extension.Properties;
using FOG.Interfaces;

namespace Fog.HystemExtran.Extension.Catchment {
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true), ProgId("Fog.HystemExtran.Extension.Catchment.BuildConnectionGeometriesCommand")]
    [Guid("4d3e5d62-9077-434e-bb7b-09921932932d")]
    public sealed class BuildConnectionGeometriesCommand : FogMxCommand {

        public BuildConnectionGeometriesCommand()
            : base() {
            BitmapName = "Fog.HystemExtran.Extension.Catchment.res.BuildConnectionGeometriesCommand.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "Fog_HystemExtran_Extension_Catchment_BuildConnectionGeometriesCommand";
        }

        public override void ResetCaptionMessageTooltip() {
            SetCaptionMessageTooltip(Resources.BUILD_CONNECTION_GEOMETRIES);
        }

        protected override void OnClicked() {
            if (CurrentProject == null) { return; }
            try {
                CurrentProject.Structure.Catchment.BuildConnectionGeometries(Caption);
            }
            catch (OperationAbortedException) {
                Context.ShowInfoMessage(global::FOG.Common.Properties.Resources.USER_CANCELED);
            }
            catch (Exception ex) { 
                Context.ShowErrorMessage(ex.ToString());
            }
        }

        protected override bool IsEnabled() {
            // Enabled only when the base allows it, the current project is a HystemExtran project
            // and that project is being edited.
            return base.IsEnabled() && IsCurrentProjectHystemExtran && Extension.Editor.IsEditingCurrentProject;
        }

    }

}
