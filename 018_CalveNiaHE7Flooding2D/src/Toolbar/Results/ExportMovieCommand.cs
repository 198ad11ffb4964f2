/*
 * Toolbar command whose click calls the static ShapefileLoader.ExportMovie and passes any
 * exception's full text to the context's error display. Construction sets the bitmap resource
 * name, the category, a caption from resources and the command name.
 */
using System;
using System.Windows.Forms;
using CalveNia.HE7Flooding2D.Properties;
using FOG.Common;
using FOG.Common.Utils;
using System.Runtime.InteropServices;
using CalveNia.HE7Flooding2D.ShapefileProcessing;

namespace CalveNia.HE7Flooding2D.Toolbar.Results
{
    /// <summary>
    /// Summary description for ExportMovieCommand.
    /// </summary>
    [ComVisible(true)]
    [Guid("49a3e5d0-c876-4d7b-8b93-a2c7195d21dc")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("CalveNia.HE7Flooding2D.Toolbar.Results.ExportMovieCommand")]  
    public sealed class ExportMovieCommand : FOGMxCommand
    {
        public ExportMovieCommand()
        {
            BitmapName = "CalveNia.HE7Flooding2D.Toolbar.Results.res.CreateAnimation.bmp";
            ResetCategory();
            this.ResetCaptionMessageTooltip();
            m_commandName = "Model_ExportMovieCommand";
        }
                             

        public override void ResetCaptionMessageTooltip()
        {
            SetCaptionMessageTooltip(FOG.Interfaces.ProjectTypes.Invalid, Resources.EXPORT_MOVIE_COMMAND);
        }

        protected override void OnClicked()
        {
            try
            {
                // ExportMovie is called on the type, not on an instance, unlike the load command,
                // which builds its own ShapefileLoader.
                ShapefileLoader.ExportMovie();
            }
            catch (Exception e)
            {
                // Catching here keeps a failed export from escaping the click handler; the error
                // is shown instead.
                Context.ShowErrorMessage(e.ToString());
            }
        }
    }

}
