/*
 * Provides a command that hands the pairing of inlets with their closest manholes to
 * ManholeToInletAssigner and shows any exception in full. It is enabled only while the current
 * project is being edited and both the inlets and the manholes elements exist as feature classes
 * with loaded layers.
 */
using System;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Carto;
using CalveNia.HE7Flooding2D.AutomaticAssignment;
using Fog.Extension.Impl;
using FOG.Interfaces;
using CalveNia.HE7Flooding2D.Structure;
using FOG.Project.Structure;

namespace Fog.HystemExtran.Flooding2D.Extension.Model
{
    [Guid("52ec2004-3352-478c-bc85-85afb873d539")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Fog.HystemExtran.Flooding2D.Extension.Model.AssignInletsToManholes")]
    [ComVisible(true)]
    public sealed class AssignInletsToManholes : FogMxCommand
    {
        public AssignInletsToManholes()
        {
            BitmapName = "Fog.HystemExtran.Flooding2D.Extension.Model.res.AssignManholesToInlets.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "Fog_HystemExtran_Flooding2D_Extension_Model_AssignInletsToManholes";
        }
        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, 
                Properties.Resources.ASSIGN_INLETS_TO_MANHOLES_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                ManholeToInletAssigner assigner = new ManholeToInletAssigner();

                assigner.AssignClosestManholesToInlets();
            }
            catch (Exception e)
            {
                // ToString shows the exception type and stack trace, not only the message.
                Context.ShowErrorMessage(e.ToString());
            }
        }

        protected override bool IsEnabled()
        {
            if (base.IsEnabled())
            {
                IFogElement inlets = CurrentProject.Structure[Flooding2DStructureConstants.Inlets.ELEMENT_NAME];
                IFogElement manholes = CurrentProject.Structure[StructureConstants.Manholes.ELEMENT_NAME];
                // The && chain short-circuits, so each null check guards the property reads after
                // it. Unlike the boundary commands, no project type is required here, only the two
                // elements and an active edit session.
                return ((inlets != null)
                    && (manholes != null)
                    && inlets.IsFeatureClass
                    && manholes.IsFeatureClass
                    && inlets.ESRIFeatureLayer != null
                    && manholes.ESRIFeatureLayer != null)
                    && Extension.Editor.IsEditingCurrentProject;
            }
            return false;
        }
    }
}
