/*
 * Lays out one row of a parameter dialog. Ordinary controls go into a TextControlPanel inside the
 * parameter panel, while key controls and an optional delete button go onto the key panel.
 * InitializeRow must run before AddControl, ChangeRowIndex or ShiftControls, because they use the
 * Panel and key panel set there. Controls holds the key controls first, so the layout methods can
 * treat the first m_keyControlCount entries separately. Focus on any row control is forwarded
 * through InternalControlGotFocus; RemoveControls detaches everything, and Clear drops the
 * references so IsEmpty becomes true.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using FOG.Interfaces;

namespace FOG.Project
{
    public class ParameterDialogRow
    {   
        /// <summary>
        /// Width and height of the delete button in pixels; SPACE_SIZE is its offset below the row
        /// top and its default left offset.
        /// </summary>
        protected const int BUTTON_SIZE = 15;
        protected const int SPACE_SIZE = 3;

        private int m_rowIndex;
        
        /// <summary>
        /// Number of key controls, which are also the first entries of Controls.
        /// </summary>
        private int m_keyControlCount;

        public IFogRow MainRow { get; private set; }
        
        internal ButtonDelete DeleteButton { get; set; }
        
        private Panel m_parameterPanel;

        protected Panel Panel { get; set; }
        protected Panel m_keyPanel;

        private ParameterDialogForm m_parent;

        #region Events
        private EventHandler m_internalControlGotFocus;

        /// <summary>
        /// Возникает при получении фокуса одним из контролов строки
        /// </summary>
        public event EventHandler InternalControlGotFocus
        {
            // Lock-free subscription: the combined delegate is written only if the field still
            // holds the value that was read, otherwise the loop retries, so concurrent subscribers
            // do not overwrite each other.
            add
            {
                EventHandler previous;
                EventHandler current = this.m_internalControlGotFocus;
                do
                {
                    previous = current;
                    EventHandler updated = (EventHandler)Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.m_internalControlGotFocus, updated, previous);
                }
                while ((object)current != (object)previous);
            }
            remove
            {
                EventHandler previous;
                EventHandler current = this.m_internalControlGotFocus;
                do
                {
                    previous = current;
                    EventHandler updated = (EventHandler)Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.m_internalControlGotFocus, updated, previous);
                }
                while ((object)current != (object)previous);
            }
        }

        #endregion Events
        public ParameterDialogRow(IFogRow mainRow, ParameterDialogForm parent)
        {
            this.MainRow = mainRow;
            this.m_parent = parent;
            this.Controls = new List<Control>();
        }

        public virtual void AddControl(Control control, bool isKeyControl)
        {
            if (isKeyControl)
            {
                // Inserting at the key count keeps key controls ahead of the others in their own
                // order: adding key A, plain X, then key B gives [A, B, X].
                this.Controls.Insert(m_keyControlCount, control);
                m_keyControlCount++;
                this.m_keyPanel.Controls.Add(control);
            }
            else
            {
                this.Controls.Add(control);
                this.Panel.Controls.Add(control);
            }

            // Every added control reports focus through InternalControlGotFocus.
            control.GotFocus += Control_GotFocus;
        }

        private bool m_canDelete = true;
        public bool CanDelete
        {
            get { return m_canDelete; }
        }

        public void ChangeRowIndex(int rowIndex, int positionY)
        {
            this.m_rowIndex = rowIndex;

            
            if (this.CanDelete)
            {
                // The delete button sits SPACE_SIZE pixels below the row top, and its Tag holds
                // the new row index as text.
                this.DeleteButton.Top = positionY + SPACE_SIZE;
                this.DeleteButton.Tag = rowIndex.ToString();
                this.DeleteButton.Click += DeleteButton_Click;
                this.DeleteButton.GotFocus += this.Control_GotFocus;
            }

            this.Panel.Top = positionY;
            
            // Key controls live on the key panel, not in Panel, so their Top is set directly to
            // the row position.
            for (int i = 0; i < this.m_keyControlCount; i++)
                this.Controls[i].Top = positionY;
            
            // Each control's Tag must already be a Point. X becomes the row index and Y is kept,
            // so (2, 4) moved to row 5 becomes (5, 4).
            foreach (Control c in this.Controls)
                c.Tag = new Point(m_rowIndex, ((Point)c.Tag).Y);
        }

        protected void Control_GotFocus(object sender, EventArgs e)
        {
            if (this.m_internalControlGotFocus != null)
                this.m_internalControlGotFocus(sender, e);
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
        }

        public int RowIndex
        {
            get
            {
                return this.m_rowIndex;
            }
        }
        
        /// <summary>
        /// canDelete decides whether a delete button exists. Without it, DeleteButton stays null.
        /// </summary>
        public virtual void InitializeRow(int rowIndex, int positionY, Size parameterPanelSize, Size keyPanelSize, Panel parameterPanel, Panel keyPanel, bool canDelete, Image deleteButtonImage)
        {
            this.m_canDelete = canDelete;
            this.m_rowIndex = rowIndex;
            this.m_keyPanel = keyPanel;
            this.m_parameterPanel = parameterPanel;
            
            // The row panel starts at the left edge of the parameter panel at positionY.
            this.Panel = new TextControlPanel(new Point(0, positionY), parameterPanelSize);
            parameterPanel.Controls.Add(this.Panel);

            if(CanDelete)
            {
                // Placed at GetDeleteButtonX() and SPACE_SIZE below the row top as a BUTTON_SIZE
                // square; subclasses can move and anchor it through the two virtual methods below.
                this.DeleteButton = new ButtonDelete(string.Empty, rowIndex, new Point(this.GetDeleteButtonX(), positionY + SPACE_SIZE), new Size(BUTTON_SIZE, BUTTON_SIZE), deleteButtonImage);
                this.DeleteButton.Anchor = GetDeleteButtonAnchors();
                keyPanel.Controls.Add(this.DeleteButton);
            }
        }

        protected virtual int GetDeleteButtonX()
        {
            return SPACE_SIZE;
        }

        protected virtual AnchorStyles GetDeleteButtonAnchors()
        {
            return AnchorStyles.Top | AnchorStyles.Left;
        }

        /// <summary>
        /// Коллекция контролов. Сначала обязательно ключевые. Остальные в произвольном порядке.
        /// </summary>
        public IList<Control> Controls { get; set; }

        
        public virtual void RemoveControls()
        {
            // DeleteButton exists only for rows that can be deleted.
            if (this.DeleteButton != null)
                this.DeleteButton.Parent.Controls.Remove(this.DeleteButton);

            foreach (Control c in this.Controls)
            {
                // Each control must still have a parent, since it is removed through
                // Parent.Controls.
                c.Parent.Controls.Remove(c);
            }

            this.Panel.Parent.Controls.Remove(this.Panel);
        }

        public bool IsEmpty
        {
            get
            {
                // True before InitializeRow creates Panel and after Clear sets Panel and Controls
                // to null.
                return this.Panel == null || this.Controls == null;
            }
        }


        public virtual void ShiftControls(int deltaY)
        {
            if (!IsEmpty)
            {
                if (this.DeleteButton != null)
                    this.DeleteButton.Top += deltaY;
                this.Panel.Top += deltaY;
                // Key controls whose parent is Panel already move with it, so only those on
                // another panel are shifted.
                for (int i = 0; i < this.m_keyControlCount; i++)
                {
                    if (this.Controls[i].Parent != this.Panel)
                        this.Controls[i].Top += deltaY;
                }
            }
        }

        public virtual void Clear()
        {
            // Afterwards IsEmpty is true and ShiftControls does nothing; the controls stay on
            // their parents unless RemoveControls ran first.
            this.Controls.Clear();
            this.Controls = null;
            this.DeleteButton = null;
            this.Panel = null;
            this.MainRow = null;
        }
    }

    /// <summary>
    /// Pairs a geodatabase table with an index; both are fixed at construction.
    /// </summary>
    internal sealed class ViewField
    {
        public ViewField(ESRI.ArcGIS.Geodatabase.ITable table, int tableIndex)
        {
            Table = table;
            TableIndex = tableIndex;
        }

        public int TableIndex { get; private set; }

        public ESRI.ArcGIS.Geodatabase.ITable Table { get; private set; }
    }
}
