// Plain stand-in for ComponentOne C1Preview: the document (body, page layout with header and
// footer, outline) and its pagination into page images.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;

namespace C1.C1Preview
{
    public class C1PageSettings
    {
        public C1PageSettings()
        {
        }

        /// <summary>
        /// Only orientation and margins are kept; paper kind, paper source, copies, printer name
        /// and resolution are ignored, and Width and Height always give A4, whereas C1 keeps these
        /// settings and sizes the page from the paper kind.
        /// </summary>
        public C1PageSettings(bool landscape, PaperKind paperKind, bool customPaper, Unit left, Unit top, Unit right, Unit bottom,
            PaperSourceKind paperSource, int copies, string printerName, PrinterResolutionKind resolution, int dpiX, int dpiY)
        {
            Landscape = landscape;
            LeftMargin = left;
            TopMargin = top;
            RightMargin = right;
            BottomMargin = bottom;
        }

        public bool Landscape { get; set; }
        public Unit LeftMargin { get; set; } = new Unit("1.5cm");
        public Unit TopMargin { get; set; } = new Unit("1.5cm");
        public Unit RightMargin { get; set; } = new Unit("1.5cm");
        public Unit BottomMargin { get; set; } = new Unit("1.5cm");

        /// <summary>A4 width of the current orientation.</summary>
        public Unit Width => new Unit(Landscape ? 29.7 : 21.0, UnitTypeEnum.Cm);
        public Unit Height => new Unit(Landscape ? 21.0 : 29.7, UnitTypeEnum.Cm);

        internal C1PageSettings Clone() => (C1PageSettings)MemberwiseClone();
    }

    public class PageLayout
    {
        public C1PageSettings PageSettings { get; set; } = new C1PageSettings();
        public RenderObject PageHeader { get; set; }
        public RenderObject PageFooter { get; set; }

        public PageLayout Clone()
        {
            return new PageLayout { PageSettings = PageSettings.Clone(), PageHeader = PageHeader, PageFooter = PageFooter };
        }
    }

    public class PageLayouts
    {
        public PageLayout Default { get; set; } = new PageLayout();
    }

    public class OutlineNodeCollection : List<OutlineNode>
    {
        public OutlineNode Add(string caption, RenderObject target)
        {
            var node = new OutlineNode(caption, target);
            Add(node);
            return node;
        }
    }

    /// <summary>A rendered page: an image at 100 dpi.</summary>
    public class RenderedPage
    {
        internal RenderedPage(Bitmap image)
        {
            Image = image;
        }

        public Bitmap Image { get; }
    }

    public class C1PrintDocument : Component, ISupportInitialize
    {
        private const float Dpi = 100f;

        public C1PrintDocument()
        {
            Body = new RenderArea();
        }

        public RenderArea Body { get; }
        public PageLayouts PageLayouts { get; } = new PageLayouts();

        public PageLayout PageLayout
        {
            get { return PageLayouts.Default; }
            set { PageLayouts.Default = value; }
        }

        public OutlineNodeCollection Outlines { get; } = new OutlineNodeCollection();
        public List<RenderedPage> Pages { get; } = new List<RenderedPage>();

        public event EventHandler DocumentGenerated;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Converts a length into the given unit.</summary>
        public double ConvertUnit(Unit value, UnitTypeEnum to)
        {
            double mm = value.ToMm();
            switch (to)
            {
                case UnitTypeEnum.Mm: return mm;
                case UnitTypeEnum.Inch: return mm / 25.4;
                case UnitTypeEnum.Point: return mm / 25.4 * 72;
                case UnitTypeEnum.Pixel: return mm / 25.4 * 96;
                default: return mm / 10;
            }
        }

        /// <summary>
        /// Lays the body out on pages: objects top to bottom, a new page where an object does not fit
        /// or asks for a page break or a layout change; header and footer on every page, with
        /// [PageNo] and [PageCount] replaced.
        /// </summary>
        public void Generate()
        {
            foreach (RenderedPage p in Pages) p.Image.Dispose();
            Pages.Clear();
            var placements = new List<List<Tuple<RenderObject, float, float>>>();
            var layouts = new List<PageLayout>();
            PageLayout layout = PageLayout;
            using (var measure = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(measure))
            {
                g.PageUnit = GraphicsUnit.Millimeter;
                List<Tuple<RenderObject, float, float>> page = null;
                float y = 0, bodyHeight = 0, width = 0;
                Action newPage = () =>
                {
                    page = new List<Tuple<RenderObject, float, float>>();
                    placements.Add(page);
                    layouts.Add(layout);
                    width = PageWidth(layout);
                    bodyHeight = PageHeight(layout) - Band(g, layout.PageHeader, width) - Band(g, layout.PageFooter, width);
                    y = 0;
                };
                newPage();
                foreach (RenderObject ro in Body.Children)
                {
                    if (ro.LayoutChangeBefore?.PageLayout != null)
                    {
                        layout = ro.LayoutChangeBefore.PageLayout;
                        if (page.Count > 0) newPage(); else { layouts[layouts.Count - 1] = layout; width = PageWidth(layout); }
                    }
                    if (ro.BreakBefore == BreakEnum.Page && page.Count > 0) newPage();
                    float h = ro.Measure(g, width);
                    // An object taller than the page body still goes whole onto one page and is
                    // cut off when drawn, unlike C1, which splits it across pages as
                    // SplitVertBehavior allows.
                    if (y + h > bodyHeight && page.Count > 0) newPage();
                    page.Add(Tuple.Create(ro, y, h));
                    y += h;
                    if (ro.BreakAfter == BreakEnum.Page) newPage();
                }
                if (page.Count == 0 && placements.Count > 1)
                {
                    placements.RemoveAt(placements.Count - 1);
                    layouts.RemoveAt(layouts.Count - 1);
                }
            }
            int count = placements.Count;
            for (int i = 0; i < count; i++)
            {
                PageLayout pl = layouts[i];
                int pageNo = i + 1;
                RenderText.Substitute = s => (s ?? string.Empty).Replace("[PageNo]", pageNo.ToString()).Replace("[PageCount]", count.ToString());
                var bmp = new Bitmap((int)(pl.PageSettings.Width.ToMm() / 25.4 * Dpi), (int)(pl.PageSettings.Height.ToMm() / 25.4 * Dpi));
                bmp.SetResolution(Dpi, Dpi);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    g.PageUnit = GraphicsUnit.Millimeter;
                    float left = (float)pl.PageSettings.LeftMargin.ToMm(), top = (float)pl.PageSettings.TopMargin.ToMm();
                    float width = PageWidth(pl);
                    float header = Band(g, pl.PageHeader, width);
                    pl.PageHeader?.Draw(g, new RectangleF(left, top, width, header));
                    foreach (var t in placements[i])
                    {
                        t.Item1.Draw(g, new RectangleF(left, top + header + t.Item2, width, t.Item3));
                    }
                    float footer = Band(g, pl.PageFooter, width);
                    pl.PageFooter?.Draw(g, new RectangleF(left, (float)(pl.PageSettings.Height.ToMm() - pl.PageSettings.BottomMargin.ToMm()) - footer, width, footer));
                }
                Pages.Add(new RenderedPage(bmp));
            }
            RenderText.Substitute = s => s;
            DocumentGenerated?.Invoke(this, EventArgs.Empty);
        }

        private static float Band(Graphics g, RenderObject ro, float width) => ro == null ? 0 : ro.Measure(g, width);

        private static float PageWidth(PageLayout l) => (float)(l.PageSettings.Width.ToMm() - l.PageSettings.LeftMargin.ToMm() - l.PageSettings.RightMargin.ToMm());

        private static float PageHeight(PageLayout l) => (float)(l.PageSettings.Height.ToMm() - l.PageSettings.TopMargin.ToMm() - l.PageSettings.BottomMargin.ToMm());

        /// <summary>Prints the generated pages.</summary>
        public void Print(PrinterSettings settings)
        {
            if (Pages.Count == 0) Generate();
            int index = 0;
            using (var pd = new PrintDocument())
            {
                if (settings != null) pd.PrinterSettings = settings;
                pd.PrintPage += (s, e) =>
                {
                    e.Graphics.DrawImage(Pages[index].Image, e.PageBounds);
                    index++;
                    e.HasMorePages = index < Pages.Count;
                };
                pd.Print();
            }
        }
    }
}
