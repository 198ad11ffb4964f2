// Plain stand-in for ComponentOne C1Preview's WinForms preview: a tool bar (print, page navigation,
// zoom) over a pane showing the generated pages of a C1PrintDocument, an outline tree and a
// thumbnail list.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.C1Preview;

namespace C1.Win.C1Preview
{
    public class ExporterOptions
    {
        public ExporterOptions(string provider, string optionsForm, bool a, bool b, bool c)
        {
            Provider = provider;
            OptionsForm = optionsForm;
        }

        public string Provider { get; }
        public string OptionsForm { get; }
    }

    public class ExportOptions
    {
        public ExporterOptions[] Content { get; set; } = new ExporterOptions[0];
    }

    /// <summary>The pane showing the pages one below the other, scaled by the zoom factor.</summary>
    public class C1PreviewPane : Panel, ISupportInitialize, INotifyPropertyChanged
    {
        private object document;
        private float zoom = 1f;
        private int startPage;

        public C1PreviewPane()
        {
            AutoScroll = true;
            BackColor = Color.Gray;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public ExportOptions ExportOptions { get; } = new ExportOptions();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>A C1PrintDocument; the pane generates it when it has no pages yet.</summary>
        public object Document
        {
            get { return document; }
            set
            {
                if (document is C1PrintDocument) ((C1PrintDocument)document).DocumentGenerated -= Document_Generated;
                document = value;
                if (document is C1PrintDocument) ((C1PrintDocument)document).DocumentGenerated += Document_Generated;
                UpdateSize();
                OnPropertyChanged("Document");
            }
        }

        private C1PrintDocument Doc => document as C1PrintDocument;

        private void Document_Generated(object sender, EventArgs e)
        {
            UpdateSize();
        }

        internal int PageCount => Doc?.Pages.Count ?? 0;

        public float ZoomFactor
        {
            get { return zoom; }
            set { zoom = Math.Max(0.1f, Math.Min(8f, value)); UpdateSize(); OnPropertyChanged("ZoomFactor"); }
        }

        /// <summary>Shows the page with the given index at the top.</summary>
        public int StartPageIndex
        {
            get { return startPage; }
            set
            {
                if (PageCount == 0) return;
                startPage = Math.Max(0, Math.Min(PageCount - 1, value));
                int y = 0;
                for (int i = 0; i < startPage; i++) y += (int)(Doc.Pages[i].Image.Height * zoom) + 10;
                AutoScrollPosition = new Point(0, y);
                OnPropertyChanged("StartPageIndex");
            }
        }

        internal void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        private void UpdateSize()
        {
            if (Doc == null) { AutoScrollMinSize = Size.Empty; Invalidate(); return; }
            int w = 0, h = 0;
            foreach (RenderedPage p in Doc.Pages)
            {
                w = Math.Max(w, (int)(p.Image.Width * zoom));
                h += (int)(p.Image.Height * zoom) + 10;
            }
            AutoScrollMinSize = new Size(w + 20, h + 10);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Doc == null) return;
            int y = 10 + AutoScrollPosition.Y;
            foreach (RenderedPage p in Doc.Pages)
            {
                int w = (int)(p.Image.Width * zoom), h = (int)(p.Image.Height * zoom);
                int x = Math.Max(10, (ClientSize.Width - w) / 2) + AutoScrollPosition.X;
                if (y + h > 0 && y < ClientSize.Height) e.Graphics.DrawImage(p.Image, x, y, w, h);
                y += h + 10;
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class C1PreviewOutlineView : TreeView
    {
    }

    public class C1PreviewThumbnailView : ListView
    {
    }

    public class FileToolBar
    {
        public ToolStripButton Open { get; } = new ToolStripButton("Öffnen");
        public ToolStripButton PageSetup { get; } = new ToolStripButton("Seite einrichten");
        public ToolStripButton Print { get; } = new ToolStripButton("Drucken");
        public ToolStripButton Reflow { get; } = new ToolStripButton("Neu aufbauen");
        public ToolStripButton Save { get; } = new ToolStripButton("Speichern");
    }

    public class NavigationToolBar
    {
        public ToolStripButton GoFirst { get; } = new ToolStripButton("|<");
        public ToolStripButton GoPrev { get; } = new ToolStripButton("<");
        public ToolStripButton GoNext { get; } = new ToolStripButton(">");
        public ToolStripButton GoLast { get; } = new ToolStripButton(">|");
        public ToolStripButton HistoryPrev { get; } = new ToolStripButton("Zurück");
        public ToolStripButton HistoryNext { get; } = new ToolStripButton("Vor");
        public ToolStripLabel LblPage { get; } = new ToolStripLabel("Seite");
        public ToolStripLabel LblOfPages { get; } = new ToolStripLabel();
        public string ToolTipPageNo { get; set; }
    }

    public class PageToolBar
    {
        public ToolStripButton Single { get; } = new ToolStripButton("Einzelseite");
        public ToolStripButton Continuous { get; } = new ToolStripButton("Fortlaufend");
        public ToolStripButton Facing { get; } = new ToolStripButton("Doppelseite");
        public ToolStripButton FacingContinuous { get; } = new ToolStripButton("Doppelseite fortlaufend");
    }

    public class TextToolBar
    {
        public ToolStripButton Hand { get; } = new ToolStripButton("Hand");
        public ToolStripButton SelectText { get; } = new ToolStripButton("Text wählen");
        public ToolStripButton Find { get; } = new ToolStripButton("Suchen");
        public ToolStrip ToolStrip { get; } = new ToolStrip();
    }

    public class ZoomToolBar
    {
        public ToolStripButton ZoomIn { get; } = new ToolStripButton("+");
        public ToolStripButton ZoomOut { get; } = new ToolStripButton("-");
        public ToolStripMenuItem ZoomInTool { get; } = new ToolStripMenuItem("Vergrößern");
        public ToolStripMenuItem ZoomOutTool { get; } = new ToolStripMenuItem("Verkleinern");
        public ToolStripSplitButton ZoomTool { get; } = new ToolStripSplitButton("Zoom");
        public string ToolTipZoomFactor { get; set; }
    }

    public class ToolBars
    {
        public FileToolBar File { get; } = new FileToolBar();
        public NavigationToolBar Navigation { get; } = new NavigationToolBar();
        public PageToolBar Page { get; } = new PageToolBar();
        public TextToolBar Text { get; } = new TextToolBar();
        public ZoomToolBar Zoom { get; } = new ZoomToolBar();
    }

    public class C1PrintPreviewControl : UserControl, ISupportInitialize
    {
        public C1PrintPreviewControl()
        {
            PreviewPane.Dock = DockStyle.Fill;
            PreviewOutlineView.Dock = DockStyle.Left;
            PreviewOutlineView.Width = 160;
            var strip = new ToolStrip { Dock = DockStyle.Top };
            // Only the print, page navigation and zoom buttons are placed on the strip and wired
            // here. The Open, Save, Page Setup, Find and page-layout buttons exist but are never
            // shown, and the pane always stacks the pages continuously, unlike
            // C1PrintPreviewControl, which shows those buttons and offers single and facing page
            // views.
            strip.Items.AddRange(new ToolStripItem[]
            {
                ToolBars.File.Print, new ToolStripSeparator(), ToolBars.Navigation.GoFirst, ToolBars.Navigation.GoPrev, ToolBars.Navigation.LblPage,
                ToolBars.Navigation.LblOfPages, ToolBars.Navigation.GoNext, ToolBars.Navigation.GoLast, new ToolStripSeparator(),
                ToolBars.Zoom.ZoomOut, ToolBars.Zoom.ZoomIn
            });
            Controls.Add(PreviewPane);
            Controls.Add(PreviewOutlineView);
            Controls.Add(strip);
            ToolBars.File.Print.Click += (s, e) => (PreviewPane.Document as C1PrintDocument)?.Print(null);
            ToolBars.Navigation.GoFirst.Click += (s, e) => PreviewPane.StartPageIndex = 0;
            ToolBars.Navigation.GoPrev.Click += (s, e) => PreviewPane.StartPageIndex--;
            ToolBars.Navigation.GoNext.Click += (s, e) => PreviewPane.StartPageIndex++;
            ToolBars.Navigation.GoLast.Click += (s, e) => PreviewPane.StartPageIndex = PreviewPane.PageCount - 1;
            ToolBars.Zoom.ZoomIn.Click += (s, e) => PreviewPane.ZoomFactor *= 1.25f;
            ToolBars.Zoom.ZoomOut.Click += (s, e) => PreviewPane.ZoomFactor /= 1.25f;
            PreviewPane.PropertyChanged += (s, e) =>
            {
                ToolBars.Navigation.LblOfPages.Text = string.Format("{0} / {1}", PreviewPane.StartPageIndex + 1, PreviewPane.PageCount);
                if (e.PropertyName == "Document") FillOutline();
            };
        }

        public C1PreviewPane PreviewPane { get; } = new C1PreviewPane();
        public C1PreviewOutlineView PreviewOutlineView { get; } = new C1PreviewOutlineView();
        /// <summary>
        /// The thumbnail view is never added to Controls in this stub, so no thumbnails are shown,
        /// unlike C1PrintPreviewControl.
        /// </summary>
        public C1PreviewThumbnailView PreviewThumbnailView { get; } = new C1PreviewThumbnailView();
        public ToolBars ToolBars { get; } = new ToolBars();

        /// <summary>The document shown.</summary>
        public object Document
        {
            get { return PreviewPane.Document; }
            set { PreviewPane.Document = value; }
        }

        private void FillOutline()
        {
            PreviewOutlineView.Nodes.Clear();
            var doc = PreviewPane.Document as C1PrintDocument;
            if (doc == null) return;
            foreach (OutlineNode n in doc.Outlines) PreviewOutlineView.Nodes.Add(Node(n));
        }

        private static TreeNode Node(OutlineNode n)
        {
            var t = new TreeNode(n.Caption);
            foreach (OutlineNode c in n.Children) t.Nodes.Add(Node(c));
            return t;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
