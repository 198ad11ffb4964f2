// Plain stand-in for ComponentOne C1Preview: the render objects of a document (areas, texts, images,
// lines, tables, table of contents), each able to measure and draw itself in millimetres.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace C1.C1Preview
{
    public class RenderObjectCollection : IEnumerable<RenderObject>
    {
        private readonly List<RenderObject> list = new List<RenderObject>();
        private readonly RenderObject owner;

        internal RenderObjectCollection(RenderObject owner)
        {
            this.owner = owner;
        }

        public int Count => list.Count;
        public RenderObject this[int index] => list[index];

        public void Add(RenderObject ro)
        {
            ro.Parent = owner;
            list.Add(ro);
        }

        public void Insert(int index, RenderObject ro)
        {
            ro.Parent = owner;
            list.Insert(index, ro);
        }

        public void Remove(RenderObject ro) => list.Remove(ro);
        public void Clear() => list.Clear();
        public IEnumerator<RenderObject> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }

    public abstract class LayoutChangeBase
    {
        public PageLayout PageLayout { get; set; }
    }

    /// <summary>Starts a new page before the object, with the given page layout.</summary>
    public class LayoutChangeNewPage : LayoutChangeBase
    {
        public LayoutChangeNewPage()
        {
        }

        public LayoutChangeNewPage(PageLayout layout)
        {
            PageLayout = layout;
        }

        public bool Nested { get; set; }
    }

    public class PageNumberingChange
    {
        public PageNumberingChange(PageNumberingChangeModeEnum mode, int value)
        {
            Mode = mode;
            Value = value;
        }

        public PageNumberingChangeModeEnum Mode { get; }
        public int Value { get; }
    }

    public abstract class RenderObject
    {
        protected RenderObject()
        {
            Children = new RenderObjectCollection(this);
        }

        public RenderObject Parent { get; internal set; }
        public RenderObjectCollection Children { get; }
        public Style Style { get; } = new Style();
        public string Name { get; set; }
        public Unit Width { get; set; } = Unit.Auto;
        public Unit Height { get; set; } = Unit.Auto;
        /// <summary>
        /// X and Y are stored but never read by measuring or drawing, so objects always stack one
        /// after another, unlike C1, which places an object at a given X or Y.
        /// </summary>
        public Unit X { get; set; } = Unit.Auto;
        public Unit Y { get; set; } = Unit.Auto;
        public BreakEnum BreakBefore { get; set; }
        public BreakEnum BreakAfter { get; set; }
        public SplitBehaviorEnum SplitVertBehavior { get; set; } = SplitBehaviorEnum.SplitIfNeeded;
        public SplitBehaviorEnum SplitHorzBehavior { get; set; } = SplitBehaviorEnum.Never;
        /// <summary>
        /// PageNumberingChange is stored but never read by Generate, so [PageNo] always counts from
        /// 1 through the whole document, unlike C1, which restarts or offsets the numbering here.
        /// </summary>
        public PageNumberingChange PageNumberingChange { get; set; }
        public LayoutChangeBase LayoutChangeBefore { get; set; }
        public StackingRulesEnum Stacking { get; set; } = StackingRulesEnum.BlockTopToBottom;

        internal Font ResolveFont()
        {
            Font f = null;
            bool bold = false, italic = false, underline = false;
            for (RenderObject o = this; o != null; o = o.Parent)
            {
                if (f == null) f = o.Style.Font;
                bold |= o.Style.FontBold;
                italic |= o.Style.FontItalic;
                underline |= o.Style.FontUnderline;
            }
            f = f ?? new Font("Arial", 9);
            FontStyle fs = (bold ? FontStyle.Bold : 0) | (italic ? FontStyle.Italic : 0) | (underline ? FontStyle.Underline : 0);
            return fs == f.Style ? f : new Font(f, fs);
        }

        internal AlignHorzEnum ResolveAlign()
        {
            for (RenderObject o = this; o != null; o = o.Parent)
            {
                if (o.Style.TextAlignHorzValue.HasValue) return o.Style.TextAlignHorzValue.Value;
            }
            return AlignHorzEnum.Left;
        }

        internal Color ResolveTextColor()
        {
            for (RenderObject o = this; o != null; o = o.Parent)
            {
                if (!o.Style.TextColor.IsEmpty) return o.Style.TextColor;
            }
            return Color.Black;
        }

        /// <summary>The width in mm inside a parent of the given width.</summary>
        internal float ResolveWidth(float available)
        {
            if (Width.IsAuto || Width.IsExpression) return available;
            return Math.Min(available, (float)Width.ToMm());
        }

        internal float Outer(Spacing s, bool vertical) => vertical ? (float)(s.Top.ToMm() + s.Bottom.ToMm()) : (float)(s.Left.ToMm() + s.Right.ToMm());

        /// <summary>Height in mm of the object laid out in the given width, spacing included.</summary>
        internal float Measure(Graphics g, float width)
        {
            float inner = ResolveWidth(width) - Outer(Style.Spacing, false) - Outer(Style.Padding, false);
            float h = Height.IsAuto || Height.IsExpression ? MeasureContent(g, Math.Max(1, inner)) : (float)Height.ToMm();
            return h + Outer(Style.Spacing, true) + Outer(Style.Padding, true);
        }

        internal void Draw(Graphics g, RectangleF r)
        {
            float w = ResolveWidth(r.Width);
            var box = new RectangleF(r.X + (float)Style.Spacing.Left.ToMm(), r.Y + (float)Style.Spacing.Top.ToMm(),
                w - Outer(Style.Spacing, false), r.Height - Outer(Style.Spacing, true));
            if (!Style.BackColor.IsEmpty)
            {
                using (var b = new SolidBrush(Style.BackColor)) g.FillRectangle(b, box);
            }
            var content = new RectangleF(box.X + (float)Style.Padding.Left.ToMm(), box.Y + (float)Style.Padding.Top.ToMm(),
                box.Width - Outer(Style.Padding, false), box.Height - Outer(Style.Padding, true));
            DrawContent(g, content);
            DrawBorder(g, box, Style.GridLines);
        }

        internal static void DrawBorder(Graphics g, RectangleF r, GridLines lines)
        {
            Line(g, lines.Left, r.Left, r.Top, r.Left, r.Bottom);
            Line(g, lines.Right, r.Right, r.Top, r.Right, r.Bottom);
            Line(g, lines.Top, r.Left, r.Top, r.Right, r.Top);
            Line(g, lines.Bottom, r.Left, r.Bottom, r.Right, r.Bottom);
        }

        internal static void Line(Graphics g, LineDef def, float x1, float y1, float x2, float y2)
        {
            if (def == null || def.Color.IsEmpty) return;
            using (var pen = new Pen(def.Color, Math.Max(0.1f, (float)def.Width.ToMm()))) g.DrawLine(pen, x1, y1, x2, y2);
        }

        protected virtual float MeasureContent(Graphics g, float width) => StackHeight(g, width);

        protected virtual void DrawContent(Graphics g, RectangleF r) => StackDraw(g, r);

        protected float StackHeight(Graphics g, float width)
        {
            if (Stacking == StackingRulesEnum.BlockTopToBottom)
            {
                return Children.Sum(c => c.Measure(g, width));
            }
            float max = 0;
            foreach (var pair in HorizontalWidths(width))
            {
                max = Math.Max(max, pair.Key.Measure(g, pair.Value));
            }
            return max;
        }

        private List<KeyValuePair<RenderObject, float>> HorizontalWidths(float width)
        {
            var fixedWidth = Children.Where(c => !c.Width.IsAuto && !c.Width.IsExpression).Sum(c => (float)c.Width.ToMm());
            int rest = Children.Count(c => c.Width.IsAuto || c.Width.IsExpression);
            float each = rest > 0 ? Math.Max(1, (width - fixedWidth) / rest) : 0;
            return Children.Select(c => new KeyValuePair<RenderObject, float>(c, c.Width.IsAuto || c.Width.IsExpression ? each : (float)c.Width.ToMm())).ToList();
        }

        protected void StackDraw(Graphics g, RectangleF r)
        {
            float x = r.X, y = r.Y;
            if (Stacking == StackingRulesEnum.BlockTopToBottom)
            {
                foreach (RenderObject c in Children)
                {
                    float h = c.Measure(g, r.Width);
                    c.Draw(g, new RectangleF(r.X, y, r.Width, h));
                    y += h;
                }
                return;
            }
            foreach (var pair in HorizontalWidths(r.Width))
            {
                float h = pair.Key.Measure(g, pair.Value);
                pair.Key.Draw(g, new RectangleF(x, r.Y, pair.Value, h));
                x += pair.Value;
            }
        }
    }

    public class RenderArea : RenderObject
    {
    }

    public class RenderEmpty : RenderObject
    {
        public RenderEmpty()
        {
        }

        public RenderEmpty(Unit height)
        {
            Height = height;
        }

        protected override float MeasureContent(Graphics g, float width) => 0;
    }

    public class RenderText : RenderObject
    {
        public RenderText()
        {
        }

        public RenderText(string text)
        {
            Text = text;
        }

        public RenderText(string text, AlignHorzEnum align) : this(text)
        {
            Style.TextAlignHorz = align;
        }

        public string Text { get; set; } = string.Empty;

        public void Append(string text)
        {
            Text += text;
        }

        /// <summary>
        /// The style argument is dropped and the appended text takes the object's own style,
        /// whereas C1 formats the appended part with the given style.
        /// </summary>
        public void Append(string text, Style style)
        {
            Text += text;
        }

        internal static Func<string, string> Substitute = s => s;

        protected override float MeasureContent(Graphics g, float width)
        {
            using (Font f = ResolveFont())
            {
                return g.MeasureString(Substitute(Text) + " ", f, new SizeF(width, 10000)).Height;
            }
        }

        protected override void DrawContent(Graphics g, RectangleF r)
        {
            Font f = ResolveFont();
            var format = new StringFormat();
            AlignHorzEnum a = ResolveAlign();
            format.Alignment = a == AlignHorzEnum.Center ? StringAlignment.Center : a == AlignHorzEnum.Right ? StringAlignment.Far : StringAlignment.Near;
            using (var b = new SolidBrush(ResolveTextColor()))
            {
                g.DrawString(Substitute(Text), f, b, r, format);
            }
        }

        public override string ToString() => Text;
    }

    public class RenderImage : RenderObject
    {
        public RenderImage()
        {
        }

        public RenderImage(Image image)
        {
            Image = image;
        }

        public Image Image { get; set; }

        protected override float MeasureContent(Graphics g, float width)
        {
            if (Image == null || Image.Width == 0) return 0;
            float w = Width.IsAuto ? Math.Min(width, Image.Width * 25.4f / 96) : width;
            return w * Image.Height / Image.Width;
        }

        protected override void DrawContent(Graphics g, RectangleF r)
        {
            if (Image == null || Image.Height == 0) return;
            float w = Math.Min(r.Width, r.Height * Image.Width / Image.Height);
            float x = Style.ImageAlign.AlignHorz == ImageAlignHorzEnum.Center ? r.X + (r.Width - w) / 2
                : Style.ImageAlign.AlignHorz == ImageAlignHorzEnum.Right ? r.Right - w : r.X;
            g.DrawImage(Image, x, r.Y, w, r.Height);
        }
    }

    public class LineCoords
    {
        public Unit X1 { get; set; } = new Unit("0mm");
        public Unit Y1 { get; set; } = new Unit("0mm");
        public Unit X2 { get; set; } = Unit.Auto;
        public Unit Y2 { get; set; } = new Unit("0mm");
    }

    /// <summary>A line from (X1, Y1) to (X2, Y2) inside its bounds; an automatic X2 is the right edge.</summary>
    public class RenderLine : RenderObject
    {
        public LineCoords Line { get; } = new LineCoords();

        protected override float MeasureContent(Graphics g, float width) => (float)Math.Max(Line.Y1.ToMm(), Line.Y2.ToMm());

        protected override void DrawContent(Graphics g, RectangleF r)
        {
            LineDef def = Style.ShapeLine ?? LineDef.Default;
            float x2 = Line.X2.IsAuto || Line.X2.IsExpression ? r.Right : r.X + (float)Line.X2.ToMm();
            RenderObject.Line(g, def, r.X + (float)Line.X1.ToMm(), r.Y + (float)Line.Y1.ToMm(), x2, r.Y + (float)Line.Y2.ToMm());
        }
    }

    /// <summary>A table of contents: one line per item, filled in when the document is generated.</summary>
    public class RenderToc : RenderObject
    {
        private readonly List<KeyValuePair<string, int>> items = new List<KeyValuePair<string, int>>();

        /// <summary>
        /// Items show only their text, indented 5 mm for each level above 1; no page number is ever
        /// added, and the items list is not read, unlike C1, whose table of contents shows each
        /// target's page number.
        /// </summary>
        public RenderTocItem AddItem(string text, RenderObject target, int level)
        {
            items.Add(new KeyValuePair<string, int>(text, level));
            var item = new RenderTocItem(text, target, level);
            Children.Add(item);
            return item;
        }

        public RenderTocItem AddItem(string text, RenderObject target)
        {
            return AddItem(text, target, 1);
        }
    }

    public class RenderTocItem : RenderText
    {
        internal RenderTocItem(string text, RenderObject target, int level) : base(text)
        {
            Target = target;
            Style.Spacing.Left = new Unit(Math.Max(0, level - 1) * 5, UnitTypeEnum.Mm);
        }

        public RenderObject Target { get; }
    }

    public class OutlineNode
    {
        public OutlineNode(string caption, RenderObject target)
        {
            Caption = caption;
            Target = target;
        }

        public string Caption { get; }
        public RenderObject Target { get; }
        public OutlineNodeCollection Children { get; } = new OutlineNodeCollection();
    }
}
