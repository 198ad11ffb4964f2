/*
 * Toolbar command that, on click, builds a ShapefileLoader and asks it to load the result
 * shapefile into a group layer, reporting any exception's full text through the context. The
 * constructor fills in the bitmap name, the category, a resource caption and the command name.
 */
using System;
using System.Windows.Forms;
using CalveNia.HE7Flooding2D.Properties;
using FOG.Common;
using System.Runtime.InteropServices;
using CalveNia.HE7Flooding2D.ShapefileProcessing;

namespace CalveNia.HE7Flooding2D.Toolbar.Results
{
    /// <summary>
    /// Summary description for LoadResultShapefileCommand.
    /// </summary>
    [ComVisible(true)]
    [Guid("776ef484-b72b-44a2-a2ae-974b7bdb54e5")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("CalveNia.HE7Flooding2D.Toolbar.Results.LoadResultShapefileCommand")]  
    public sealed class LoadResultShapefileCommand : FOGMxCommand
    {
        public LoadResultShapefileCommand()
        {
            BitmapName = "CalveNia.HE7Flooding2D.Toolbar.Results.res.LoadResultsToView.bmp";
            ResetCategory();
            this.ResetCaptionMessageTooltip();
            m_commandName = "Model_LoadShapefilesCommand";
        }
                             

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(FOG.Interfaces.ProjectTypes.Invalid, Resources.LOAD_RESULT_SHAPEFILE_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                // Each click uses a new loader instance. The same type's static ExportMovie, used
                // by the export command, needs no instance.
                ShapefileLoader loader = new ShapefileLoader();
                loader.LoadResultShapefileToGroupLayer();
            }
            catch (Exception e)
            {
                // Catching here keeps a failed load from leaving the click handler unhandled.
                Context.ShowErrorMessage(e.ToString());
            }
        }
    }

}
