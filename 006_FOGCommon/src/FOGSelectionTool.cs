/*
 * Provides a map tool that draws a selection rectangle on the map and passes the result on to
 * other objects. When clicked, the tool creates a rectangle-selection helper bound to the
 * application and to itself. It then relays the helper's start, stop and break callbacks to an
 * optional inner tool. A finished selection goes to the inner tool first, then to a receiver along
 * with a stored key. The inner tool, the receiver and the key are assigned from outside through
 * the hidden interface. Deactivation calls BreakSelect on any pending helper, drops it and
 * notifies the receiver.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common.ArcGisSystem.MapSelection;
using FOG.Interfaces;

namespace FOG.Common
{
    [ComVisible(true)]
    [Guid("E79B8F48-EE58-48be-9413-5DDE74FA67B8")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FOG.Common.FOGSelectionTool")]
    public sealed class FOGSelectionTool : FOGMxTool, IHiddenMapSelectionTool, IFOGMapSelectionTool
    {

        #region '' Class Constructors ''

        public FOGSelectionTool()
        {
            CurrentCursor = Cursors.Cross;
            BitmapName = "FOG.Common.Extension.res.Select.bmp";
            // Category and caption are reset before the command name is set, so both come from the
            // overridable reset methods.
            ResetCategory();
            ResetCaptionMessageTooltip();
            m_commandName = "FOG_SelectionTool";
        }

        #endregion

        #region '' Class Implementation ''

        public override void ResetCaptionMessageTooltip()
        {
            // The caption is registered under ProjectTypes.None and read from the resources, so it
            // does not depend on the open project's type.
            SetCaptionMessageTooltip(ProjectTypes.None, new string[] { Properties.Resources.SELECTION_TOOL_CAPTION });
        }

        public override bool OnDeactivate()
        {
            try
            {
                if (m_mapSelection != null)
                {
                    // BreakSelect runs before the reference is dropped, so a half-drawn rectangle
                    // is abandoned; the next click builds a fresh helper.
                    m_mapSelection.BreakSelect();
                    m_mapSelection = null;
                }

                if (m_receiver != null)
                {
                    m_receiver.OnDeactiveTool();
                }

                // If the base call or any notification throws, the catch falls through and
                // deactivation still reports true.
                return base.OnDeactivate();
            }
            catch (Exception)
            {}

            return true;
        }

        protected override void OnClicked()
        {
            try
            {
                // The helper is created only when none is stored, so repeated clicks reuse it
                // until OnDeactivate clears it.
                if (m_mapSelection == null)
                {
                    m_mapSelection = new FogMapSimpleSelectionByRectangle(Context.MxApplication, this);
                }
            }
            catch(Exception)
            {
            } 
        }

        #endregion

        #region IHiddenMapSelectionTool Members

        /// <summary>
        /// Setting this from outside replaces the helper that OnDeactivate will later break.
        /// </summary>
        IFogMapSelection IHiddenMapSelectionTool.MapSelection
        {
            get
            {
                return m_mapSelection;
            }
            set
            {
                m_mapSelection = value;
            }
        }

        IFOGMapSelectionTool IHiddenMapSelectionTool.SelectionTool
        {
            get
            {
                return m_tool;
            }
            set
            {
                m_tool = value;
            }
        }

        IFogMapSelectionToolReceiver IHiddenMapSelectionTool.SelectionReceiver
        {
            get
            {
                return m_receiver;
            }
            set
            {
                m_receiver = value;
            }
        }

        string IHiddenMapSelectionTool.Key
        {
            get
            {
                return m_key;
            }
            set
            {
                m_key = value;
            }
        }

        #endregion

        #region IFOGMapSelectionTool Members

        void IFOGMapSelectionTool.OnStartSelect()
        {
            try
            {
                if(m_tool != null)
                {
                    m_tool.OnStartSelect();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The inner tool and the receiver share one try block, so an exception from the inner tool
        /// means the receiver is not told.
        /// </summary>
        void IFOGMapSelectionTool.OnStopSelect(ESRI.ArcGIS.Geometry.IGeometry selection)
        {
            try
            {
                if (m_tool != null)
                {
                    m_tool.OnStopSelect(selection);
                }

                if (m_receiver != null)
                {
                    m_receiver.OnMapSelected(selection, m_key);
                }
            }
            catch (Exception)
            {
            }
        }

        void IFOGMapSelectionTool.OnBreakSelect()
        {
            try
            {
                if (m_tool != null)
                {
                    m_tool.OnBreakSelect();
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region '' Class Fields ''

        /// <summary>
        /// Optional inner tool; every relayed callback is skipped while it is null.
        /// </summary>
        private IFOGMapSelectionTool m_tool;
        private IFogMapSelectionToolReceiver m_receiver;
        /// <summary>
        /// Passed back unchanged to the receiver with each completed selection.
        /// </summary>
        private string m_key;
        
        #endregion
    }
}
