/*
 * Command that creates a new housing estate through the HE7 catchment engine. The
 * He7CatchmentEngineCommand base class obtains the engine passed to Run and decides when the
 * command applies. This class supplies only the bitmap, caption, command name and the single
 * engine call.
 */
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
  public class CreateNewHousingEstateCommand: He7CatchmentEngineCommand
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

    protected override void Run(IHe7CatchmentEngine engine)
    {
      engine.CreateNewHousingEstate();
    }
  }
}
