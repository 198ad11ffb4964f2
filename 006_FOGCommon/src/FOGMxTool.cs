/*
 * Provides the base for ArcMap tools that are tied to an extension's button manager. OnCreated
 * registers the tool. Clicking validates demo mode and checks the tool, and checking or unchecking
 * keeps the toolbar buttons and the application's current tool in step. Mouse, key and refresh
 * events are passed to an optional map-selection helper. FogCoordinateTool builds on this: it
 * turns a left click into a map point and hands it to a receiver.
 */
using System;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.SystemUI;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ADF.CATIDs;
using System.Xml.Serialization;
using FOG.Interfaces;

namespace FOG.Common
{
    public abstract class FOGMxTool : FOGBaseMxCommandItem, ITool, IFOGTool, IFOGMapSelectionTool
    {
        #region FIELDS

        protected IFogMapSelection m_mapSelection;
        private string m_cursorName = string.Empty;
        /// <summary>
        /// Guards OnClick against re-entry while a click is still being processed.
        /// </summary>
        private bool m_clicking = false;

        #endregion

        #region CONSTRUCTORS

        public FOGMxTool() { }

        #endregion

        #region	PROPERTIES

        [XmlIgnore]
        public string CursorName
        {
            get { return m_cursorName; }
            // The cursor is loaded from a manifest resource in the assembly of the concrete tool
            // type. If loading fails, the message is traced and CurrentCursor keeps its previous
            // value.
            set
            {
                m_cursorName = value;

                if (!string.IsNullOrEmpty(m_cursorName))
                {
                    try
                    {
                        CurrentCursor = new System.Windows.Forms.Cursor(this.GetType().Assembly.GetManifestResourceStream(m_cursorName));
                    }
                    catch (System.Exception ex)
                    {
                        Trace.WriteLine(ex.Message, string.Format("Invalid cursor: '{0}'", m_cursorName));
                    }
                }
            }
        }

        [XmlIgnore]
        public Cursor CurrentCursor { get; set; }

        public override sealed bool CheckedState
        {
            get { return base.CheckedState; }
            set
            {
                // Setting the same value again returns at once, so the button manager and current
                // tool are touched only on a real change.
                if (this.CheckedState == value)
                    return;

                try
                {
                    base.CheckedState = value;

                    if (this.Extension != null)
                    {
                        if (value)
                        {
                            this.Extension.ButtonManager.CheckToolButton(ButtonProgID);
                        }
                        else
                        {
                            // Unchecking clears every tool button and the application's current
                            // tool, not just this tool's button.
                            this.Extension.ButtonManager.UncheckToolButtons();
                            this.Context.CurrentTool = null;
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Any failure while syncing the button state is shown to the user; the base
                    // state may already hold the new value.
                    this.Context.ShowErrorMessage(ex.ToString());
                }
            }
        }
        #endregion

        protected override bool IsEnabled()
        {
            // A tool is enabled only when the base conditions hold and a user is logged in through
            // the configuration manager.
            return base.IsEnabled() && this.Extension.ConfigurationManager.CurrentUser != null;
        }

        protected override void OnCreated()
        {
            try
            {
                // Registration failures are ignored, so a tool created without a usable extension
                // still loads.
                this.Extension.ButtonManager.AddTool(this);
                Trace.WriteLine(String.Format(">>Registred to BM: '{0}'", ButtonProgID));
            }
            catch
            {
            }
        }

        /// <summary>
        /// The demo check comes first, so a rejected demo usage never checks the tool. Both failure
        /// paths clear the current tool, and the guard is reset afterwards in either case.
        /// </summary>
        public sealed override void OnClick()
        {
            if (m_clicking)
                return;

            m_clicking = true;

            try
            {
                var mode = this.GetDemoModeUsage();
                ValidateDemoMode(mode);

                this.CheckedState = true;
                this.OnClicked();
            }
            catch (FOG.License.DemoLicenseException demoEx)
            {
                this.Context.ShowInfoMessage(demoEx.Message);
                this.Context.CurrentTool = null;
            }
            catch (System.Exception er)
            {
                this.Context.ShowErrorMessage(er.Message);
                this.Context.CurrentTool = null;
            }

            m_clicking = false;
        }

        #region ITool Members

        int ITool.Cursor
        {
            // An unset CurrentCursor falls back to the default arrow's handle.
            get { return CurrentCursor != null ? CurrentCursor.Handle.ToInt32() : Cursors.Default.Handle.ToInt32(); }
        }

        bool ITool.Deactivate()
        {
            bool res = true;

            try
            {
                // An exception from OnDeactivate leaves res true, so the tool still deactivates.
                res = OnDeactivate();
            }
            catch (System.Exception)
            {
            }

            // Deactivating unchecks through CheckedState, which also clears every tool button and
            // the current tool.
            if (res)
                CheckedState = false;

            return res;
        }

        public virtual bool OnDeactivate()
        {
            return true;
        }

        public virtual bool OnContextMenu(int x, int y)
        {
            return true;
        }

        public virtual void OnDblClick()
        {
            // Each event below is forwarded only when a map-selection helper has been assigned;
            // OnKeyUp and OnContextMenu are not forwarded.
            if (m_mapSelection != null)
                m_mapSelection.OnDblClick();
        }

        public virtual void OnKeyDown(int keyCode, int shift)
        {
            if (m_mapSelection != null)
                m_mapSelection.OnKeyDown(keyCode, shift);
        }

        public virtual void OnKeyUp(int keyCode, int shift)
        {
        }

        public virtual void OnMouseDown(int button, int shift, int x, int y)
        {
            if (m_mapSelection != null)
                m_mapSelection.OnMouseDown(button, shift, x, y);
        }

        public virtual void OnMouseMove(int button, int shift, int x, int y)
        {
            if (m_mapSelection != null)
                m_mapSelection.OnMouseMove(button, shift, x, y);
        }

        public virtual void OnMouseUp(int button, int shift, int x, int y)
        {
            if (m_mapSelection != null)
                m_mapSelection.OnMouseUp(button, shift, x, y);
        }

        public virtual void Refresh(int hdc)
        {
            if (m_mapSelection != null)
                m_mapSelection.Refresh(hdc);
        }
        #endregion

        #region IFOGMapSelectionTool Members

        public virtual void OnStartSelect()
        {
        }

        public virtual void OnStopSelect(ESRI.ArcGIS.Geometry.IGeometry selection)
        {
        }

        public virtual void OnBreakSelect()
        {
        }

        public virtual void OnDeactiveTool()
        {
        }
        #endregion

        #region COM Registration Function(s)

        [ComRegisterFunction, ComVisible(false)]
        private static void RegisterFunction(Type registerType)
        {
            ArcGISCategoryRegistration(registerType);
        }

        [ComUnregisterFunction, ComVisible(false)]
        private static void UnregisterFunction(Type registerType)
        {
            ArcGISCategoryUnregistration(registerType);
        }

        private static void ArcGISCategoryRegistration(Type registerType)
        {
            // The doubled braces in the format string produce literal braces around the GUID. For
            // example, the GUID 551D7E0B-763F-4339-BE95-7784DE167E0A gives
            // HKEY_CLASSES_ROOT\CLSID\{551d7e0b-763f-4339-be95-7784de167e0a}.
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            // The class is registered in both the ArcMap commands and the Controls commands
            // component categories, and unregistered from both below.
            MxCommands.Register(regKey);
            ControlsCommands.Register(regKey);
        }

        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommands.Unregister(regKey);
            ControlsCommands.Unregister(regKey);
        }

        #endregion
    }

    #region FogCoordinateTool

    [Guid("551D7E0B-763F-4339-BE95-7784DE167E0A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Common.FOGCoordinateTool")]
    [ComVisible(true)]
    public class FogCoordinateTool : FOGMxTool, IFogCoordinateTool
    {
        #region CONSTRUCTOR

        /// <summary>
        /// Starts with a crosshair cursor and resets category, caption, message and tooltip before
        /// setting the command name.
        /// </summary>
        public FogCoordinateTool()
        {
            CurrentCursor = System.Windows.Forms.Cursors.Cross;

            this.ResetCategory();
            this.ResetCaptionMessageTooltip();

            m_commandName = "FOG_CoordinateTool";
        }

        public override void  ResetCaptionMessageTooltip()
        {
 	        this.SetCaptionMessageTooltip(ProjectTypes.NullProject, Properties.Resources.COORDINATE_TOOL_CAPTION);
        }

        #endregion

        #region IFogCoordinateTool Members

        public string OwnerName { get; set; }
        public IFOGCoordinateToolReceiver CoordinateReceiver { get; set; }

        #endregion

        /// <summary>
        /// Only button value 1 produces a point; every other button is ignored.
        /// </summary>
        public override void OnMouseDown(int button, int shift, int x, int y)
        {
            if (button != 1) //Left mouse button
                return;

            try
            {
                // Screen coordinates are converted to map coordinates in the default map context.
                // The point is then passed on with OwnerName, so the receiver can tell which owner
                // requested it.
                IPoint mapPoint = this.Context.DefaultMapContext.GetMapPointFromMouseCoord(x, y);
                if (CoordinateReceiver != null)
                    CoordinateReceiver.OnPointSelected(mapPoint, OwnerName);
            }
            catch (System.Exception er)
            {
                // Errors are shown against the current project's owner window, or with no owner
                // when no project is open.
                CommonUtils.ShowErrorMessage(this.CurrentProject != null ? this.CurrentProject.OwnerHWnd : null, er.ToString());
            }
        }

        /// <summary>
        /// The receiver is notified before the base deactivation. If notification fails, the error
        /// is traced and true is still returned, so the tool deactivates anyway.
        /// </summary>
        public override bool OnDeactivate()
        {
            try
            {
                if (CoordinateReceiver != null)
                    CoordinateReceiver.OnDeactiveTool();

                return base.OnDeactivate();
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }

            return true;
        }
    }
    #endregion
}
