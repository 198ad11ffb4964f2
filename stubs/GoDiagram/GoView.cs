// Plain stand-in for GoDiagram (Northwoods.Go): the WinForms control showing a document, scaled
// and scrolled, with selection, tools, picking, tooltips and context menus.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Northwoods.Go
{
    /// <summary>
    /// This control has no scroll bars, unlike the library's view. The shown area changes only
    /// through DocPosition, the tools, the wheel and the rescaling calls.
    /// </summary>
    public class GoView : Control
    {
        private GoDocument document;
        private float docScale = 1f;
        private PointF docPosition;
        private IGoTool tool;
        private int updateLevel;
        private GoObject hoverObject;
        private readonly ToolTip toolTip = new ToolTip();
        private Rectangle rubberBox;

        public GoView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = Color.White;
            Selection = new GoSelection(this);
            DefaultTool = new GoToolManager(this);
            tool = DefaultTool;
            Document = new GoDocument();
        }

        public GoDocument Document
        {
            get { return document; }
            set
            {
                if (document != null) document.Changed -= Document_Changed;
                document = value ?? new GoDocument();
                document.Changed += Document_Changed;
                Selection?.Clear();
                Invalidate();
            }
        }

        private void Document_Changed(object sender, EventArgs e)
        {
            if (updateLevel == 0) Invalidate();
        }

        /// <summary>
        /// Only the document's layers are used here; the library's view also keeps layers of its
        /// own. Because the stub has no view layers, PickObject and PickObjectsInRectangle ignore
        /// their view argument and search document objects alone.
        /// </summary>
        public GoLayerCollection Layers => document.Layers;

        /// <summary>Images the view's objects may take their pictures from.</summary>
        public ImageList ImageList { get; set; }

        public GoSelection Selection { get; }

        public IGoTool DefaultTool { get; set; }

        public IGoTool Tool
        {
            get { return tool; }
            set
            {
                IGoTool next = value ?? DefaultTool;
                if (next == tool) return;
                tool?.Stop();
                tool = next;
                tool.Start();
            }
        }

        public GoInputEventArgs FirstInput { get; private set; } = new GoInputEventArgs();
        public GoInputEventArgs LastInput { get; private set; } = new GoInputEventArgs();

        internal Rectangle RubberBox
        {
            get { return rubberBox; }
            set { rubberBox = value; Invalidate(); }
        }

        public float DocScale
        {
            get { return docScale; }
            set { docScale = LimitDocScale(value); Invalidate(); }
        }

        public virtual float LimitDocScale(float s)
        {
            return Math.Max(0.0001f, s);
        }

        /// <summary>The document point shown at the top-left corner of the view.</summary>
        public PointF DocPosition
        {
            get { return docPosition; }
            set { docPosition = value; Invalidate(); }
        }

        public RectangleF DocExtent => new RectangleF(docPosition, new SizeF(Width / docScale, Height / docScale));

        public PointF ConvertViewToDoc(Point p)
        {
            return new PointF(docPosition.X + p.X / docScale, docPosition.Y + p.Y / docScale);
        }

        public Point ConvertDocToView(PointF p)
        {
            return new Point((int)Math.Round((p.X - docPosition.X) * docScale), (int)Math.Round((p.Y - docPosition.Y) * docScale));
        }

        public RectangleF ComputeDocumentBounds()
        {
            return document.ComputeBounds();
        }

        /// <summary>Scales and scrolls so the whole document fits the view.</summary>
        public void RescaleToFit()
        {
            RectangleF b = ComputeDocumentBounds();
            if (b.Width <= 0 || b.Height <= 0 || Width <= 0 || Height <= 0)
            {
                DocPosition = b.Location;
                return;
            }
            DocScale = Math.Min(Width / b.Width, Height / b.Height);
            DocPosition = new PointF(b.X - (Width / docScale - b.Width) / 2, b.Y - (Height / docScale - b.Height) / 2);
        }

        /// <summary>Sets the scale, keeping the given document point in the middle of the view.</summary>
        public void RescaleWithCenter(float scale, PointF center)
        {
            DocScale = scale;
            DocPosition = new PointF(center.X - Width / (2 * docScale), center.Y - Height / (2 * docScale));
        }

        public void BeginUpdate()
        {
            updateLevel++;
        }

        public void EndUpdate()
        {
            if (updateLevel > 0) updateLevel--;
            if (updateLevel == 0) Invalidate();
        }

        #region Picking

        private static bool Selectable(GoObject o)
        {
            return o.Selectable && (o.Layer == null || o.Layer.AllowSelect);
        }

        /// <summary>The front-most top-level object at the document point (or the part hit when selectableOnly is false).</summary>
        public GoObject PickObject(bool doc, bool view, PointF p, bool selectableOnly)
        {
            if (!doc) return null;
            foreach (GoLayer layer in document.Layers.Reverse())
            {
                if (!layer.Visible) continue;
                foreach (GoObject o in layer.Backwards)
                {
                    if (!o.Visible || !o.ContainsPoint(p)) continue;
                    if (selectableOnly)
                    {
                        GoObject sel = o.SelectionObject;
                        if (Selectable(o)) return sel;
                        continue;
                    }
                    GoObject part = (o as GoGroup)?.PickPart(p);
                    return part ?? o;
                }
            }
            return null;
        }

        public IGoCollection PickObjectsInRectangle(bool doc, bool view, RectangleF rect, GoPickInRectangleStyle style, IGoCollection coll, int max)
        {
            var result = coll as GoCollection ?? new GoCollection();
            if (!doc) return result;
            bool selectableOnly = style == GoPickInRectangleStyle.SelectableOnlyContained || style == GoPickInRectangleStyle.SelectableOnlyIntersected
                || style == GoPickInRectangleStyle.SelectableOnlyIntersectedBounds;
            bool contained = style == GoPickInRectangleStyle.AnyContained || style == GoPickInRectangleStyle.SelectableOnlyContained;
            foreach (GoLayer layer in document.Layers)
            {
                if (!layer.Visible) continue;
                foreach (GoObject o in layer)
                {
                    if (result.Count >= max) return result;
                    if (!o.Visible || (selectableOnly && !Selectable(o))) continue;
                    RectangleF b = o.Bounds;
                    bool hit = contained ? rect.Contains(b) || (b.Width == 0 && b.Height == 0 && rect.Contains(b.Location)) : rect.IntersectsWith(b);
                    if (!hit && !contained)
                    {
                        hit = o.ContainsPoint(new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2));
                    }
                    if (!hit && contained && rect.Width <= 4 && rect.Height <= 4)
                    {
                        // A tiny rectangle picks what lies under it.
                        hit = o.ContainsPoint(new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2));
                    }
                    if (hit) result.Add(o);
                }
            }
            return result;
        }

        #endregion

        #region Events

        public event GoSelectionEventHandler ObjectGotSelection;
        public event GoSelectionEventHandler ObjectLostSelection;
        public event GoObjectEventHandler ObjectDoubleClicked;

        internal void RaiseObjectGotSelection(GoObject obj)
        {
            OnObjectGotSelection(new GoSelectionEventArgs(obj));
        }

        internal void RaiseObjectLostSelection(GoObject obj)
        {
            OnObjectLostSelection(new GoSelectionEventArgs(obj));
        }

        internal void RaiseObjectDoubleClicked(GoObject obj, GoInputEventArgs input)
        {
            GoObject part = PickObject(true, false, input.DocPoint, false) ?? obj;
            OnObjectDoubleClicked(new GoObjectEventArgs(part, input));
        }

        protected virtual void OnObjectGotSelection(GoSelectionEventArgs evt)
        {
            ObjectGotSelection?.Invoke(this, evt);
        }

        protected virtual void OnObjectLostSelection(GoSelectionEventArgs evt)
        {
            ObjectLostSelection?.Invoke(this, evt);
        }

        protected virtual void OnObjectDoubleClicked(GoObjectEventArgs evt)
        {
            ObjectDoubleClicked?.Invoke(this, evt);
        }

        #endregion

        #region Mouse

        private GoInputEventArgs Input(MouseEventArgs e)
        {
            return new GoInputEventArgs
            {
                ViewPoint = e.Location,
                DocPoint = ConvertViewToDoc(e.Location),
                Buttons = e.Button,
                Modifiers = ModifierKeys,
                Delta = e.Delta,
                Clicks = e.Clicks
            };
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            FirstInput = LastInput = Input(e);
            DoMouseDown();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            LastInput = Input(e);
            if (e.Button == MouseButtons.None)
            {
                GoObject over = PickObject(true, false, LastInput.DocPoint, true);
                if (over != hoverObject)
                {
                    GoObject from = hoverObject;
                    hoverObject = over;
                    DoObjectEnterLeave(from, over, LastInput);
                    DoMouseOver(LastInput);
                }
            }
            DoMouseMove();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            LastInput = Input(e);
            DoMouseUp();
            if (e.Button == MouseButtons.Right)
            {
                GoObject obj = PickObject(true, false, LastInput.DocPoint, true);
                if (obj != null)
                {
                    if (!Selection.Contains(obj)) Selection.Select(obj);
                    obj.GetContextMenu(this)?.Show(this, e.Location);
                }
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            PointF center = ConvertViewToDoc(e.Location);
            // Every wheel event zooms about the pointer, whatever the modifier keys. For example,
            // at scale 1 a turn away from the user gives 1/0.9 ≈ 1.11, and a turn back gives 0.9.
            // The library's view scrolls on a plain wheel turn and zooms only with Control held.
            float scale = e.Delta > 0 ? docScale / 0.9f : docScale * 0.9f;
            DocScale = scale;
            DocPosition = new PointF(center.X - e.X / docScale, center.Y - e.Y / docScale);
        }

        public virtual void DoMouseDown()
        {
            Tool?.DoMouseDown();
        }

        public virtual void DoMouseMove()
        {
            Tool?.DoMouseMove();
        }

        public virtual void DoMouseUp()
        {
            Tool?.DoMouseUp();
        }

        /// <summary>Called when the mouse rests over the document; shows the tooltip of the object under it.</summary>
        public virtual bool DoMouseOver(GoInputEventArgs evt)
        {
            DoToolTipObject(PickObject(true, false, evt.DocPoint, true));
            return true;
        }

        public virtual void DoObjectEnterLeave(GoObject from, GoObject to, GoInputEventArgs evt)
        {
        }

        public virtual void DoToolTipObject(GoObject obj)
        {
            string text = obj?.GetToolTip(this);
            if (toolTip.GetToolTip(this) != (text ?? string.Empty))
            {
                toolTip.SetToolTip(this, text ?? string.Empty);
            }
        }

        #endregion

        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            GraphicsState state = g.Save();
            g.ScaleTransform(docScale, docScale);
            g.TranslateTransform(-docPosition.X, -docPosition.Y);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            foreach (GoLayer layer in document.Layers)
            {
                if (!layer.Visible) continue;
                foreach (GoObject o in layer)
                {
                    if (o.Visible) o.Paint(g, this);
                }
            }
            // Selection shows only as a blue outline of each selected object's bounds. The
            // library's view draws selection handles instead, so this stub offers nothing to grab
            // for resizing.
            using (var pen = new Pen(Color.DodgerBlue, 2 / docScale))
            {
                foreach (GoObject o in Selection)
                {
                    RectangleF b = o.Bounds;
                    g.DrawRectangle(pen, b.X, b.Y, b.Width, b.Height);
                }
            }
            g.Restore(state);
            if (!rubberBox.IsEmpty)
            {
                using (var pen = new Pen(Color.Gray) { DashStyle = DashStyle.Dash })
                {
                    g.DrawRectangle(pen, rubberBox);
                }
            }
        }

        #endregion
    }

    /// <summary>A small view showing another view's document as a whole.</summary>
    public class GoOverview : GoView
    {
        private GoView observed;

        /// <summary>
        /// Setting Observed only shares the document and fits it into this view once. Unlike the
        /// library's overview, this stub draws no rectangle marking the observed view's visible
        /// area, and there is nothing to drag to scroll that view.
        /// </summary>
        public GoView Observed
        {
            get { return observed; }
            set
            {
                observed = value;
                if (observed != null)
                {
                    Document = observed.Document;
                    RescaleToFit();
                }
            }
        }
    }
}
