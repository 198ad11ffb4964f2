/*
 * A COM-visible map tool with a crosshair cursor that opens the crossing-section editor for one
 * pipe. The base tool supplies the pipe's object ID through DoActionWithPipe. The tool is enabled
 * only when the base check passes and the current project is of the HystemExtran type.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Framework;
using Fog.Editor.Controls;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Network;
using FOG.Project;
using System.Windows.Forms;
using FOG.Extension.Properties;

namespace FOG.Extension.Network.Design
{
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("07B947D5-66D4-4db0-B5C2-0A4FC8FC64D1")]
  [ComVisible(true)]
  [ProgId("FOG.Extension.Network.CrossingSectionViewerTool")]
  public sealed class CrossingSectionViewerTool : BaseSinglePipeBasedTool
  {
      #region Constructor

      public CrossingSectionViewerTool()
      {
          CurrentCursor = Cursors.Cross;
          BitmapName = @"FOG.Extension.Network.Design.res.CrossingSectionViewerTool.bmp";
          ResetCategory();
          ResetCaptionMessageTooltip();
          m_commandName = "FOGDesign_CrossingSectionViewerTool";
      }
      #endregion
      #region FOGMxTool implementation

      /// <summary>
      /// Both conditions must hold; the base check is evaluated first and short-circuits the
      /// project-type test.
      /// </summary>
      protected override bool IsEnabled()
      {
          return base.IsEnabled() && IsCurrentProjectHystemExtran;
      }

      public override void ResetCaptionMessageTooltip()
      {
          SetCaptionMessageTooltip(ProjectTypes.Any, Resources.CROSSING_SECTION_VIEWER_TOOL);
      }

      /// <summary>
      /// The object ID is handed straight to the project's editor collection with no check made
      /// here.
      /// </summary>
      protected override void DoActionWithPipe(int pipeOid)
      {
          CurrentProject.Structure.Editors.ShowCrossingSection(pipeOid);
      }

      #endregion
  }
}
