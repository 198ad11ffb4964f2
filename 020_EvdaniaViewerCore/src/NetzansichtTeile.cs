using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Northwoods.Go;

namespace Evdania.Viewer.Core
{
    /// <summary>An element found by the search of the network view.</summary>
    public class GefundenesNetzobjekt
    {
        public string name;
        public string elementtyp;
    }

    /// <summary>A window that can search the network view for an element and zoom to it.</summary>
    public interface IEvdaniaSucheInNetzansicht
    {
        void DoSearchAndSelectInNetzansicht(string elementName);
        List<GefundenesNetzobjekt> ListeGefundenerNetzobjekte2 { get; }
        float GeheZuDocScale { get; }
        void DoZoomToObj(string elementName, string elementtyp, int index, float docScale);
    }

    public enum ENetzelementtyp
    {
        Knoten,
        Link
    }

    /// <summary>A picture lying under the network (background map or rain radar grid).</summary>
    public class DiagramBild : GoImage
    {
        /// <summary>Places the picture with its lower left corner at (x, y) in network coordinates.</summary>
        protected void Platziere(double x, double y, double width, double height)
        {
            Selectable = false;
            Bounds = new RectangleF((float)x, (float)(y - height), (float)width, (float)height);
        }

        /// <summary>The picture with the given transparency in percent (0: opaque).</summary>
        protected static Image Transparent(Image image, int prozent)
        {
            if (prozent <= 0 || image == null) return image;
            var bmp = new Bitmap(image.Width, image.Height);
            var matrix = new ColorMatrix { Matrix33 = Math.Max(0, 100 - prozent) / 100f };
            using (var attributes = new ImageAttributes())
            using (Graphics g = Graphics.FromImage(bmp))
            {
                attributes.SetColorMatrix(matrix);
                g.DrawImage(image, new Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
            return bmp;
        }
    }

    /// <summary>A background picture read from a file.</summary>
    public class Hintergrundbild : DiagramBild
    {
        public Hintergrundbild(string dateiname, double x, double y, double width, double height, int transparenz)
        {
            using (Image file = Image.FromFile(dateiname))
            {
                Image = Transparent(new Bitmap(file), transparenz);
            }
            Platziere(x, y, width, height);
        }
    }

    /// <summary>A rain radar grid: the picture given as the bytes of an image file.</summary>
    public class Regenrasterbild : DiagramBild
    {
        public Regenrasterbild(byte[] bild, double x, double y, double width, double height, int transparenz)
        {
            using (var stream = new MemoryStream(bild))
            using (Image image = Image.FromStream(stream))
            {
                Image = Transparent(new Bitmap(image), transparenz);
            }
            Platziere(x, y, width, height);
        }
    }

    /// <summary>A single inflow (Einzeleinleiter): an icon node with its name and context menu.</summary>
    public class DiagramEel : GoBasicNode, IEvdaniaNetzElement
    {
        private readonly GoImage m_Icon = new GoImage();
        private string m_Tooltip;

        public DiagramEel(NetzansichtView view, int elementtypNummer, string art, string name, List<XmlNode> diagramme, Dictionary<int, XmlNode> infos, ImageList icons)
        {
            Art = art;
            Name = name;
            ElementtypNummer = elementtypNummer;
            Shape.BrushColor = Color.Transparent;
            Shape.Pen = null;
            Port.Style = GoPortStyle.None;
            float size = view.Einstellungen == null ? 8 : view.Einstellungen.KnotenSize * 2;
            SetSizeKeepingLocation(new SizeF(size, size));
            if (icons != null && icons.Images.Count > 0)
            {
                m_Icon.Image = icons.Images[Math.Min(Math.Max(elementtypNummer, 0), icons.Images.Count - 1)];
            }
            m_Icon.Bounds = Shape.Bounds;
            m_Icon.Selectable = false;
            Add(m_Icon);
            MenueHandler = new DiagramMenuHandler(elementtypNummer, name, diagramme, infos);
            m_Tooltip = art + ": " + name;
            ToolTipText = m_Tooltip;
        }

        public string Art { get; }
        public string Name { get; }
        public int ElementtypNummer { get; }
        internal DiagramMenuHandler MenueHandler { get; private set; }

        public void ResetMenueHandler(List<XmlNode> diagramme, Dictionary<int, XmlNode> infos)
        {
            MenueHandler = new DiagramMenuHandler(ElementtypNummer, Name, diagramme, infos);
        }

        public override GoContextMenu GetContextMenu(GoView view)
        {
            return MenueHandler.GetContextMenu(view);
        }

        public override void LayoutChildren(GoObject childChanged)
        {
            base.LayoutChildren(childChanged);
            if (m_Icon != null && Shape != null) m_Icon.Bounds = Shape.Bounds;
        }

        public string StandardTooltipText => m_Tooltip;

        public string GetNetzElementToolTip(GoView view) => ToolTipText;

        public void SetNetzElementToolTip(string tooltipText)
        {
            ToolTipText = tooltipText;
        }
    }

    /// <summary>A rectangle drawn while a selection is checked; removed on the next one.</summary>
    public class MyDebugGoRectangle : GoRectangle
    {
    }

    /// <summary>Zooms the network view into the box drawn; tells the view when it starts and stops.</summary>
    public class NetzansichtToolZooming : GoToolZooming
    {
        public NetzansichtToolZooming(GoView view)
            : base(view)
        {
        }

        public override void Start()
        {
            base.Start();
            (View as NetzansichtView)?.ViewToolStartedEvent?.Invoke(this, EventArgs.Empty);
        }

        public override void Stop()
        {
            base.Stop();
            (View as NetzansichtView)?.ViewToolStoppedEvent?.Invoke(this, EventArgs.Empty);
        }

        public override void DoMouseUp()
        {
            base.DoMouseUp();
            (View as NetzansichtView)?.RememberZoomScaleStatus(true);
        }
    }

    /// <summary>Moves the network view with the mouse; tells the view when it starts and stops.</summary>
    public class NetzansichtToolPanning : GoToolPanning
    {
        public NetzansichtToolPanning(GoView view)
            : base(view)
        {
        }

        public override void Start()
        {
            base.Start();
            (View as NetzansichtView)?.ViewToolStartedEvent?.Invoke(this, EventArgs.Empty);
        }

        public override void Stop()
        {
            base.Stop();
            (View as NetzansichtView)?.ViewToolStoppedEvent?.Invoke(this, EventArgs.Empty);
        }

        public override void DoMouseUp()
        {
            base.DoMouseUp();
            (View as NetzansichtView)?.RememberZoomScaleStatus(true);
        }
    }
}
