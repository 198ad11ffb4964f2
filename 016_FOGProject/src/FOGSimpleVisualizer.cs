/*
 * Shows validation results to the user over an owner window and writes the user's decision back
 * into each result's Validated flag. A list of results goes through
 * FOGValidationsVisualizingDialog, which is shown only when at least one result has failed. A
 * single result is shown as a message box whose buttons and icon depend on the result type. The
 * constructors that take a handle first look for a managed window and otherwise ask CommonUtils
 * for one.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using FOG.Interfaces;
using FOG.Common;
using FOG.Common.Properties;
using System.Xml.Serialization;

namespace FOG.Project
{
	/// <summary>
	/// Simple implementation of <see cref="IFogVisualizer"/> interface. This simple
	/// visualizer creates <see cref="FOGValidationsVisualizingDialog"/> dialog if any error or warning
	/// message appear
	/// </summary>
	public sealed class FOGSimpleVisualizer
		: IFogVisualizer
	{
		/// <summary>
		/// Owner for every dialog shown; it stays null with the parameterless constructor.
		/// </summary>
		[XmlIgnore]
		private readonly IWin32Window m_parentWindow = null;

		public FOGSimpleVisualizer ()
		{
		}

		/// <summary>
		/// The int handle is widened to an IntPtr and resolved by the IntPtr constructor.
		/// </summary>
		public FOGSimpleVisualizer( [XmlIgnore] int parentHandler )
			: this(new System.IntPtr(parentHandler))
		{
			
		}

        public FOGSimpleVisualizer([XmlIgnore] System.IntPtr parentHandler)
        {
            // FromHandle returns null for a handle that no NativeWindow in this process wraps,
            // which triggers the CommonUtils fallback.
            IWin32Window wnd = NativeWindow.FromHandle(parentHandler);
            m_parentWindow = wnd != null ?
                wnd :
                CommonUtils.GetWin32ApplicationWnd(parentHandler);
        }


        public FOGSimpleVisualizer([XmlIgnore] IWin32Window parentWindow)
        {
            m_parentWindow = parentWindow;
        }

        public void VisualizeValidationResults([XmlIgnore] IList<IFogValidationResult> validationResults)
        {
            // The using block disposes the dialog on every path, including the early return.
            using( FOGValidationsVisualizingDialog dlg = new FOGValidationsVisualizingDialog() )
            {
                dlg.Initialize( validationResults );

                // ValidationCount counts only failing results, so a list with nothing to report
                // shows no dialog.
                if( dlg.ValidationCount <= 0 )
                {
                    return;
                }

                dlg.ShowDialog( this.m_parentWindow );
            }
        }

        public void VisualizeValidationResult([XmlIgnore] IFogValidationResult validationResult)
        {
            // Starts as true, so a result that is already validated, or one whose type matches no
            // branch, ends up with Validated true.
            bool keepValue = true;

            if(validationResult != null)
            {
                if( !validationResult.Validated )
                {
                    // A non-empty caption is appended to the box title in parentheses; for example
                    // the caption "A" becomes " (A)".
                    string addToCaption = validationResult.Caption;
                    
                    if( !string.IsNullOrEmpty( addToCaption ) )
                    {
                        addToCaption = " (" + addToCaption + ")";
                    }

                    // A warning only informs the user, and the result is accepted.
                    if( validationResult.ValidationResultType == FogValidationResultTypes.Warning )
                    {
                        CommonUtils.ShowMessage( this.m_parentWindow, validationResult.Message,
                                                 Resources.WARNING_CAPTION + addToCaption,
                                                 MessageBoxButtons.OK,
                                                 MessageBoxIcon.Warning,
                                                 MessageBoxDefaultButton.Button1 );
                        keepValue = true;
                    }
                    else if( validationResult.ValidationResultType == FogValidationResultTypes.Error )
                    {
                        // An error is shown and the result is marked as not validated.
                        CommonUtils.ShowMessage( this.m_parentWindow, validationResult.Message,
                                                 Resources.ERROR_CAPTION + addToCaption,
                                                 MessageBoxButtons.OK,
                                                 MessageBoxIcon.Error,
                                                 MessageBoxDefaultButton.Button1 );
                        keepValue = false;
                    }
                    else if( validationResult.ValidationResultType == FogValidationResultTypes.Notification )
                    {
                        // For a notification the user decides: Yes sets Validated to false and No
                        // sets it to true.
                        DialogResult dr = CommonUtils.ShowMessage( this.m_parentWindow, validationResult.Message,
                                                 Resources.WARNING_CAPTION + addToCaption,
                                                 MessageBoxButtons.YesNo,
                                                 MessageBoxIcon.Warning,
															MessageBoxDefaultButton.Button1);
                        keepValue = !( DialogResult.Yes == dr );
                    }
                    else if ( validationResult.ValidationResultType == FogValidationResultTypes.Nothing )
                    {
                        // The type Nothing is marked not validated without showing anything.
                        keepValue = false;
                    }
                }
                
                // The flag is always written back for a non-null result; a null result is ignored.
                validationResult.Validated = keepValue;
            } // if(validationResult != null)
        }
    }
}
