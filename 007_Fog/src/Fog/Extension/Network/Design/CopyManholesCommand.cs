/*
 * Exposes a COM-visible command that runs a manhole duplication workflow on the current project
 * structure. The workflow object is created once in OnCreated and then reused. IsEnabled and
 * OnClicked both assign the current project structure to it before asking it anything, so it
 * always sees the project active at that moment. Any exception from Perform is shown to the user
 * as a message instead of propagating.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.Framework;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.Network;
using FOG.Project.Network.Duplication;
using FOG.Project;
using FOG.Extension.Properties;

namespace FOG.Extension.Network.Design
{
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("AAE2C32A-B47E-401e-A71A-DEADB22BD2FC")]
  [ComVisible(true)]
  [ProgId("FOG.Extension.Network.CopyManholesCommand")]
  public sealed class CopyManholesCommand : FOGMxCommand
  {
      #region Private fields

      /// <summary>
      /// Created in OnCreated, so IsEnabled and OnClicked dereference it only after OnCreated has
      /// run.
      /// </summary>
      private FogManholeDuplicationWorkflow m_workflow;
      #endregion
      #region Constructor

      public CopyManholesCommand()
      {
          BitmapName = @"FOG.Extension.Network.Design.res.CopyManholesCommand.bmp";
          ResetCategory();
          ResetCaptionMessageTooltip();
          m_commandName = "FOGDesign_CopyManholesCommand";
      }
      #endregion
      #region FOGMxCommand implementation

      public override void ResetCaptionMessageTooltip()
      {
          SetCaptionMessageTooltip(ProjectTypes.Any, Resources.DUPLICATE_MANHOLES_COMMAND_CAPTION);
      }

      /// <summary>
      /// The base call comes first, then the workflow is built.
      /// </summary>
      protected override void OnCreated()
      {
          base.OnCreated();
          m_workflow = new FogManholeDuplicationWorkflow();
      }

      protected override void OnClicked()
      {
          try
          {
              m_workflow.Structure = CurrentProjectStructure;
              m_workflow.Perform(Context);
          }
          catch (Exception e)
          {
              Context.ShowErrorMessage(e.ToString());
          }
      }

      protected override bool IsEnabled()
      {
          if (!base.IsEnabled())
          {
              return false;
          }
          m_workflow.Structure = CurrentProjectStructure;
          return m_workflow.CanPerform(Extension);
      }
      #endregion
  }
}
