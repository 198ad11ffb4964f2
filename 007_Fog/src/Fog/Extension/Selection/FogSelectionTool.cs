/*
 * Base selection tool that lets other code borrow a rectangle selection through
 * IHiddenMapSelectionTool. The caller sets an inner tool, a receiver and a key, and each finished
 * geometry is forwarded to both. OnClicked creates a FogMapSimpleSelectionByRectangle with this
 * object as its callback, so start, stop and break events arrive at the explicit
 * IFOGMapSelectionTool members. Deactivation cancels the running selection and tells the receiver.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using Fog.Extension.Impl;
using FOG.Common.ArcGisSystem.MapSelection;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace Fog.Extension.Selection
{
	/// <summary>
	/// Инструмент для выполнения и обработки выделения
	/// </summary>
	public abstract class FogSelectionTool : FogMxTool, IHiddenMapSelectionTool, IFOGMapSelectionTool
	{
	    /// <summary>
	    /// Optional inner tool that receives the same start, stop and break callbacks.
	    /// </summary>
	    private IFOGMapSelectionTool m_tool;
		private IFogMapSelectionToolReceiver m_receiver;
		/// <summary>
		/// Passed back with each finished selection so the receiver can tell which request it
		/// answers.
		/// </summary>
		private string m_key;

		protected FogSelectionTool()
		{
			this.CurrentCursor = Cursors.Cross;
			this.BitmapName = "Fog.Extension.Selection.res.Select.bmp";
            this.ResetCaptionMessageTooltip();
		    CommandName = "FOG_SelectionTool";
		}

		public override void ResetCaptionMessageTooltip()
		{
			SetCaptionMessageTooltip(
				ProjectTypes.Unknown, Resources.SELECTION_TOOL_CAPTION);
		}

		public override bool OnDeactivate()
		{
			try
			{
                if (m_mapSelection != null)
                {
                    m_mapSelection.BreakSelect();
                    m_mapSelection = null;
                }
                if (this.m_receiver != null)
                {
                    this.m_receiver.OnDeactiveTool();
                }
                return base.OnDeactivate();
			}
			catch (Exception)
			{
			}
			// Reached only if something threw; deactivation is still allowed.
			return true;
		}

		protected override void OnClicked()
		{
			try
			{
				// An existing selection object is reused; a new one is made only when none is set,
				// for example after deactivation cleared it.
				if (this.m_mapSelection == null)
				{
					this.m_mapSelection =
						new FogMapSimpleSelectionByRectangle(
							this.Context.MxApplication, this);
				}
			}
			catch (Exception)
			{
			}
		}

        #region IHiddenMapSelectionTool Members

        /// <summary>
        /// Lets outside code read or replace the selection object to which the base tool forwards
        /// mouse and key events.
        /// </summary>
        IFogMapSelection IHiddenMapSelectionTool.MapSelection
        {
            get { return this.m_mapSelection; }
            set { this.m_mapSelection = value; }
        }

        IFOGMapSelectionTool IHiddenMapSelectionTool.SelectionTool
        {
            get { return this.m_tool; }
            set { this.m_tool = value; }
        }

        IFogMapSelectionToolReceiver IHiddenMapSelectionTool.SelectionReceiver
        {
            get { return this.m_receiver; }
            set { this.m_receiver = value; }
        }

        string IHiddenMapSelectionTool.Key
        {
            get { return this.m_key; }
            set { this.m_key = value; }
        }

        #endregion
        
        #region IFOGMapSelectionTool Members

        void IFOGMapSelectionTool.OnStartSelect()
        {
            try
            {
                if (this.m_tool != null)
                    this.m_tool.OnStartSelect();
            }
            catch (Exception)
            {
            }
        }

        void IFOGMapSelectionTool.OnStopSelect(IGeometry selection)
        {
            try
            {
                // The inner tool runs first, then the receiver; both share one catch, so an
                // exception from the inner tool skips the receiver.
                if (m_tool != null)
                    m_tool.OnStopSelect(selection);
                if (m_receiver != null)
                    m_receiver.OnMapSelected(selection, this.m_key);
            }
            catch (Exception)
            {
            }
        }

        void IFOGMapSelectionTool.OnBreakSelect()
        {
            try
            {
                if (this.m_tool != null)
                    this.m_tool.OnBreakSelect();
            }
            catch (Exception)
            {
            }
        }

	    #endregion
	}
}
