using System;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.GraphControls
{
    /// <summary>
    /// The ESRI Display drawer perforems drawing of geomrtry objects in the display
    /// </summary>
    public sealed class SimpleEsriDisplayConstructorDrawer : BaseEsriDisplayDrawer, ISimpleDrawer
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="display">The display</param>
        /// <param name="extent">The clipping extent</param>
        public SimpleEsriDisplayConstructorDrawer(IDisplay display, IEnvelope extent)
            : base(display, extent) { }

        #region ISimpleDrawer Members

        /// <summary>
        /// Gets the graphics container
        /// </summary>
        public IGraphicsContainer GraphicsContainer { get; set; }
        /// <summary>
        /// Gets the graphics construction settings
        /// </summary>
        public IConvertToGraphicsSettings GraphicConstructionSettings { get; set; }
        /// <summary>
        /// Gets the group element of the drawed graphic elements
        /// </summary>
        private IGroupElement GroupElement { get; set; }

        /// <summary>
        /// Draws a polyline with the specified line symbol
        /// </summary>
        /// <param name="polyline">The polyline geometry</param>
        /// <param name="lineSymbol">The polyline line symbol</param>
        protected override void DrawPolyline(IPolyline polyline, ILineSymbol lineSymbol)
        {
            // Clipping comes before the empty check, so a polyline left empty by clipping adds no
            // element.
            ClipIfRequired(polyline);
            if (polyline.IsEmpty)
                return;
            // Create and add the graphic to the graphics container
            IElement element = GraphicalUtils.CreateLineElement(polyline, lineSymbol);
            AddElement(element);
        }
        /// <summary>
        /// Draws a polygon with the specified fill symbol
        /// </summary>
        /// <param name="polygon">The polygon geometry</param>
        /// <param name="fillSymbol">The polygon fill symbol</param>
        protected override void DrawPolygon(IPolygon polygon, IFillSymbol fillSymbol)
        {
            // As with polylines, a polygon left empty by clipping is skipped.
            ClipIfRequired(polygon);
            if (polygon.IsEmpty)
                return;
            // Create and add the graphic to the graphics container
            IElement element = GraphicalUtils.CreatePolygonElement(polygon, fillSymbol);
            AddElement(element);
        }
        /// <summary>
        /// Draws a text with the specified text symbol
        /// </summary>
        /// <param name="location">The text location point</param>
        /// <param name="textSymbol">The text text symbol</param>
        /// <param name="text">The text text</param>
        protected override void DrawText(IPoint location, ITextSymbol textSymbol, String text)
        {
            // Text is not clipped; it is added whole or dropped depending on whether its location
            // fits the clipping extent.
            if (!FitsClippingExtent(location))
                return;
            // Create and add the graphic to the graphics container
            IElement element = GraphicalUtils.CreateTextElement(location, textSymbol, text);
            AddElement(element);
        }
        /// <summary>
        /// Draws a point with the specified marker symbol
        /// </summary>
        /// <param name="point">The marker location point</param>
        /// <param name="markerSymbol">The marker marker symbol</param>
        protected override void DrawPoint(IPoint point, IMarkerSymbol markerSymbol)
        {
            // Points, like text, are kept or dropped whole by their location.
            if (!FitsClippingExtent(point))
                return;
            // Create and add the graphic to the graphics container
            IElement element = GraphicalUtils.CreateMarkerElement(point, markerSymbol);
            AddElement(element);
        }
				/// <summary>
        /// Adds the element to the graphics container
        /// or the group element
        /// </summary>
        /// <param name="element">The element to add</param>
        private void AddElement(IElement element)
        {
            if (element == null)
                return;
            // When grouping is on, the group is created with the first element, so an empty group
            // is never made. Once it exists, later elements still go into it even if grouping is
            // switched off, because the test below checks the group, not the setting.
            // GraphicConstructionSettings must be set before anything is drawn.
            if (GraphicConstructionSettings.GroupGraphicsElements)
            {
                if (GroupElement == null)
                    GroupElement = new GroupElementClass();
            }
            if (GroupElement != null)
                GroupElement.AddElement(element);
            else
                GraphicsContainer.AddElement(element, 0);
        } 

        #endregion

        /// <summary>
        /// Disposes this instance
        /// </summary>
        public override void Dispose()
        {
            // Grouped elements reach the container only here, as one element; without a container
            // the group is never added.
            if ((GraphicsContainer != null) && (GroupElement != null))
            {
                // Add the group element to the element's container
                GraphicsContainer.AddElement((IElement)this.GroupElement, 0);
            }

            base.Dispose();
        }
    }
}
