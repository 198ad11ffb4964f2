/*
 * Provides a map tool, built on a single-pipe base tool, that opens the crossing section editor
 * for the pipe the base class hands it. It uses a cross cursor and is enabled only for
 * HystemExtran projects.
 */
using System.Windows.Forms;
using Fog.Extension.Impl;
using FOG.Interfaces;
using Fog.Extension.Properties;

namespace Fog.Extension.Network.Design
{
    public abstract class CrossingSectionViewerTool : BaseSinglePipeBasedTool
    {
        public CrossingSectionViewerTool()
        {
            CurrentCursor = Cursors.Cross;
            BitmapName = "Fog.Extension.Network.Design.res.CrossingSectionViewerTool.bmp";
            ResetCaptionMessageTooltip();
            CommandName = "FOGDesign_CrossingSectionViewerTool";
        }

        protected override bool IsEnabled()
        {
            return base.IsEnabled() && IsCurrentProjectHystemExtran;
        }

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(ProjectTypes.All, Resources.CROSSING_SECTION_VIEWER_TOOL);
        }

        /// <summary>
        /// pipeOid is passed through unchanged; this class does no picking of its own.
        /// </summary>
        protected override void DoActionWithPipe(int pipeOid)
        {
            CurrentProject.Structure.Editors.ShowCrossingSection(pipeOid);
        }

    }
}
