/*
 * Routes mouse input from the chart's draw surface to GraphicControlTools, each paired with a
 * ToolStripButton. AssociateToolAndButton links a tool to a button and, on its first call,
 * subscribes to the surface events. Checking a button, or setting Mode, makes that tool current,
 * unchecks the other buttons and copies the tool's cursor to the surface. For down, move and up, a
 * tool registered by AddDefaultTool for the pressed mouse button takes the event if it accepts it;
 * otherwise the current tool gets it. Click, double-click and wheel go only to the current tool,
 * and Dispose unsubscribes and drops all references.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FOG.Interfaces;

namespace FOG.GraphControls.Controls.Utilities.Tools
{
    public class ToolsManager
    {
        /// <summary>
        /// Protected so derived managers can cast it and subscribe to chart-level events.
        /// </summary>
        protected FogChart m_mainDrawingControl;
        /// <summary>
        /// Set on the first AssociateToolAndButton, so events are subscribed at most once.
        /// </summary>
        private bool m_initiaized;

        private Control m_drawingContainerControl;
        private GraphicControlTool m_currentTool;
        private readonly List<ToolStripButton> m_buttons = new List<ToolStripButton>();
        /// <summary>
        /// Keyed by button Name, so every associated button needs a distinct name.
        /// </summary>
        private readonly Dictionary<string, GraphicControlTool> m_toolsByButtonName = new Dictionary<string, GraphicControlTool>();
        /// <summary>
        /// One tool per mouse button. These tools are tried before the current tool for down, move
        /// and up only.
        /// </summary>
        private readonly Dictionary<MouseButtons, GraphicControlTool> m_defaultTools = new Dictionary<MouseButtons, GraphicControlTool>();

        public ToolsManager(FogChart mainDrawingControl)
        {
            m_mainDrawingControl = mainDrawingControl;
            // The surface is read once here and never reassigned, so a later change to the chart's
            // DrawSurface is not followed. A null chart throws here.
            m_drawingContainerControl = m_mainDrawingControl.DrawSurface;
        }

        /// <summary>
        /// Subscription waits until a tool is associated, after construction, so the virtual
        /// SubscribeToEvents runs a derived override on a fully built object.
        /// </summary>
        private void InitializeIfActual()
        {
            if(m_initiaized)
                return;
            m_initiaized = true;
            SubscribeToEvents();
        }

        protected virtual void SubscribeToEvents()
        {
			m_drawingContainerControl.MouseClick += OnParentControlMouseClick;
			m_drawingContainerControl.MouseDoubleClick += OnParentControlMouseDoubleClick;
			m_drawingContainerControl.MouseDown += OnParentControlMouseDown;
			m_drawingContainerControl.MouseMove += OnParentControlMouseMove;
			m_drawingContainerControl.MouseUp += OnParentControlMouseUp;
			m_drawingContainerControl.MouseWheel += OnParentControlMouseWheel;
        }

        protected virtual void UnsubscribeFromEvents()
        {
			m_drawingContainerControl.MouseClick -= OnParentControlMouseClick;
			m_drawingContainerControl.MouseDoubleClick -= OnParentControlMouseDoubleClick;
			m_drawingContainerControl.MouseDown -= OnParentControlMouseDown;
			m_drawingContainerControl.MouseMove -= OnParentControlMouseMove;
			m_drawingContainerControl.MouseUp -= OnParentControlMouseUp;
			m_drawingContainerControl.MouseWheel -= OnParentControlMouseWheel;
        }

        /// <summary>
        /// Write-only. A button is checked only if its tool's Mode equals the value, and that tool
        /// becomes current and sets the cursor. Each change to Checked raises
        /// OnButtonCheckedChanged. When no tool has the mode, every button ends up unchecked, and
        /// unchecking the current tool's button clears the current tool.
        /// </summary>
        public FogChartToolCode Mode
        {
            set
            {
                foreach (ToolStripButton button in m_buttons)
                {
                    // Every button in m_buttons has an entry here, because AssociateToolAndButton
                    // fills both collections together.
                    var tool = m_toolsByButtonName[button.Name];
                    button.Checked = tool.Mode == value;
                    if(tool.Mode == value)
                    {
                        button.Checked = true;
                        m_currentTool = tool;
                        m_drawingContainerControl.Cursor = m_currentTool.Cursor;
                    }
                    else
                    {
                        button.Checked = false;
                    }
                }
            	// Skipped if no tool is current.
            	if (m_currentTool != null)
            	    m_drawingContainerControl.Cursor = m_currentTool.Cursor;
            }
        }

        /// <summary>
        /// No tool can become current before this is called. It gives the tool the chart, stores it
        /// under the button's name and listens to the button's CheckedChanged. A duplicate button
        /// name makes Dictionary.Add throw, after the tool's MainDrawingControl has already been
        /// set.
        /// </summary>
        public virtual void AssociateToolAndButton(GraphicControlTool tool, ToolStripButton button)
        {
            InitializeIfActual();
            
            tool.MainDrawingControl = m_mainDrawingControl;

            m_toolsByButtonName.Add(button.Name, tool);
            m_buttons.Add(button);
            button.CheckedChanged += OnButtonCheckedChanged;
        }

        public void AddDefaultTool(GraphicControlTool tool, MouseButtons button)
        {
            //Handles middle mouse button, and etc.
            m_defaultTools.Add(button, tool);
        }

        public IList<GraphicControlTool> Tools
        {
            // Returns a new list, so changing it does not change the registered tools.
            get { return new List<GraphicControlTool>(m_toolsByButtonName.Values); }
        }

        #region IDisposable Members

        public void Dispose()
        {
            // The surface reference is cleared below, so a second Dispose skips unsubscribing and
            // only clears collections that are already empty. Removing handlers that were never
            // added has no effect.
            if (m_drawingContainerControl != null)
            {
                UnsubscribeFromEvents();
            }
            m_toolsByButtonName.Clear();
            m_buttons.Clear();
            m_defaultTools.Clear();
            m_mainDrawingControl = null;
            m_drawingContainerControl = null;
            m_currentTool = null;
        }

        #endregion

        /// <summary>
        /// Keeps at most one associated button checked and keeps m_currentTool in step with the
        /// checked button.
        /// </summary>
        private void OnButtonCheckedChanged(object sender, EventArgs e)
        {
            ToolStripButton button = sender as ToolStripButton;
            if (button != null)
            {
                if (button.Checked)
                {
                    // Unchecking a disabled button raises this handler again and clears the
                    // current tool; nothing else runs for this call.
                    if (!button.Enabled)
                    {
                        button.Checked = false;
                        return;
                    }

                    // The out argument is written even on failure, so an unknown button name sets
                    // m_currentTool to null.
                    if (m_toolsByButtonName.TryGetValue(button.Name, out m_currentTool))
                    {
                        foreach (ToolStripButton otherButton in m_buttons)
                        {
                            // Unchecking the other buttons re-enters this handler with Checked
                            // false. Such a call leaves m_currentTool alone unless that button
                            // maps to the same tool object.
                            otherButton.Checked = otherButton.Name == button.Name;
                        }
                        m_drawingContainerControl.Cursor = m_currentTool.Cursor;
                    }
                }
                else
                {
                    GraphicControlTool tool;
                    // Clears the current tool only when the unchecked button belongs to it, so
                    // unchecking any other button keeps the active tool.
                    if (m_toolsByButtonName.TryGetValue(button.Name, out tool) && m_currentTool == tool)
                    {
                        m_currentTool = null;
                    }
                }
            }
        }
        protected void OnParentControlMouseWheel(object sender, MouseEventArgs e)
        {
            // Default tools are not consulted for the wheel.
            if(m_currentTool != null)
			m_currentTool.OnMouseWheel(sender as Control, e);
        }

        protected void OnParentControlMouseUp(object sender, MouseEventArgs e)
        {
            // A release is passed on only while the draw surface holds mouse capture, whichever
            // control raised the event.
            if(!m_drawingContainerControl.Capture)
                return;

            GraphicControlTool tool;
            //If default tool is assigned to the button, and it can be covered by the default tool - call it
            if (m_defaultTools.TryGetValue(e.Button, out tool) && tool.AcceptMouseEvent(sender, e ,MouseEventType.MouseUpDown))
            {
                tool.OnMouseUp(sender as Control, e);
                return;
            }
            
            // Example: with a MouseDownMoveUpTool registered for Middle, a middle-button release
            // goes to it and not to the current tool. A right-button release, with no default tool
            // registered for Right, goes to the current tool.
            if (m_currentTool != null)
            {
                m_currentTool.OnMouseUp(sender as Control, e);
            }
        }

        protected void OnParentControlMouseMove(object sender, MouseEventArgs e)
        {
            GraphicControlTool tool;
            //If default tool is assigned to the button, and it can be covered by the default tool - call it
            if (m_defaultTools.TryGetValue(e.Button, out tool) && tool.AcceptMouseEvent(sender, e, MouseEventType.MouseUpDown))
            {
                tool.OnMouseMove(sender as Control, e);
                return;
            }

            if (m_currentTool != null)
            {
                m_currentTool.OnMouseMove(sender as Control, e);
            }
        }

        protected void OnParentControlMouseDown(object sender, MouseEventArgs e)
        {
            GraphicControlTool tool;
            //If default tool is assigned to the button, and it can be covered by the default tool - call it
            if (m_defaultTools.TryGetValue(e.Button, out tool) && tool.AcceptMouseEvent(sender, e, MouseEventType.MouseUpDown))
            {
                tool.OnMouseDown(sender as Control, e);
                return;
            }

            if (m_currentTool != null)
            {
                m_currentTool.OnMouseDown(sender as Control, e);
            }
        }

        protected void OnParentControlMouseDoubleClick(object sender, MouseEventArgs e)
        {
			// Double-click skips default tools, so a middle-button double-click goes to the
			// current tool.
			if (m_currentTool != null)
			{
			    m_currentTool.OnMouseDoubleClick(sender as Control, e);
			}
        }

        protected void OnParentControlMouseClick(object sender, MouseEventArgs e)
        {
			if (m_currentTool != null)
			{
				m_currentTool.OnMouseClick(sender as Control, e);
			}
        }
    }
}
