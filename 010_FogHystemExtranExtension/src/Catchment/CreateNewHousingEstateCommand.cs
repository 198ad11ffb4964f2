using System.Runtime.InteropServices;
using Fog.HystemExtran.Extension.Properties;
using FogHeInterfaces;
using FOG.Interfaces;

namespace Fog.HystemExtran.Extension.Catchment
{
  [ProgId("Fog.HystemExtran.Extension.Catchment.CreateNewHousingEstateCommand")]
  [ClassInterface(ClassInterfaceType.None)]
  [ComVisible(true)]
  [Guid("1a1cea95-0a69-4c8a-a7b8-6956bbbf190d")]
  public class CreateNewHousingEstateCommand: Fog.Extension.Impl.FogMxCommand
  {
    public CreateNewHousingEstateCommand()
    {
      BitmapName = "Fog.HystemExtran.Extension.Catchment.res.CreateNewHousingEstateCommand.bmp";
      ResetCaptionMessageTooltip();
      CommandName = "Fog_HystemExtran_Extension_Catchment_CreateNewHousingEstateCommand";
    }

    public override void ResetCaptionMessageTooltip()
    {
      SetCaptionMessageTooltip(ProjectTypes.Auto, new string[]
      {
        Resources.CREATE_NEW_HOUSING_ESTATE_COMMAND_CAPTION
      });
    }

    /// <summary>
    /// NotApplicableDataException is reported as an info message instead of an error; any other
    /// exception propagates.
    /// </summary>
    protected override void OnClicked()
    {
      try
      {
        if (CurrentProject.Structure.Catchment != null)
          ((IHe7CatchmentEngine) (object) CurrentProject.Structure.Catchment).CreateNewHousingEstate();
      }
      catch (global::FOG.Project.NotApplicableDataException exc)
      {
        Context.ShowInfoMessage(exc.Message);
      }
    }

    /// <summary>
    /// Only enabled while the project workspace is in edit state, as creating an estate changes
    /// catchment data.
    /// </summary>
    protected override bool IsEnabled()
    {
      return base.IsEnabled()
           && CurrentProjectType == ProjectTypes.Project
           && Context.IsWorkspaceInEditState(CurrentProject.Structure.Workspace);
    }
  }
}
