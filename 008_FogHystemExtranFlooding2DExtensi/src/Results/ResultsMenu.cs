/*
 * Defines a COM-visible host menu that adds the load-result-shapefile, export-images-for-movie and
 * generate-animation commands. It has a localized caption and a fixed internal name.
 */
using System.Runtime.InteropServices;
using Fog.Extension.Impl;
using CalveNia.HE7Flooding2D.Properties;

namespace Fog.HystemExtran.Flooding2D.Extension.Results
{
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("5472ff5a-7f52-4593-bb5e-ece5c01f715d")]
  [ComVisible(true)]
  [ProgId("Fog.HystemExtran.Flooding2D.Extension.Results.ResultsMenu")]
  public sealed class ResultsMenu : FogMenu
  {
    public ResultsMenu()
    {
        AddItem(typeof(LoadResultShapefileCommand));
        AddItem(typeof(ExportMovieCommand));
        AddItem(typeof(GenerateAnimationCommand));
    }

    #region Overriden Class Methods

    public override string Caption
    {
      get
      {
        return Resources.RESULTS_MENU;
      }
    }

    public override string Name
    {
      get
      {
        // This is a fixed, unlocalized identifier, unlike Caption, which is read from the
        // resources.
        return "Flooding2D_ResultsMenu";
      }
    }

    #endregion
  }
}
