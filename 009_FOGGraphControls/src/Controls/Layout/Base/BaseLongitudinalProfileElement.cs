/*
 * Implements an abstract ArcObjects layout element whose geometry is one envelope, m_extent, and
 * wraps the element, frame, transform, clone and persistence interfaces around it, while the
 * actual drawing is left to subclasses through the virtual Draw. Activate caches the display, and
 * that cached display is what makes hit testing, selection-tracker refreshes and spatial-reference
 * projection do any work; Deactivate clears it again. Every transform edits the extent, writes it
 * back through the Geometry setter so it can be reprojected, and then refreshes the tracker. Load
 * and Save stream the same values in the same fixed order, and Clone only returns something when a
 * subclass overrides InstantiateClone.
 */
using System;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Display;
using FOG.Common;

namespace FOG.GraphControls.Controls.Layout.Base
{
    /// <summary>
    /// Subclasses render by overriding Draw and must override InstantiateClone for Clone to return
    /// an element; the base itself draws nothing.
    /// </summary>
    public abstract class BaseLongitudinalProfileElement : IBoundsProperties, IClone,
        IElement, IElementProperties, IElementProperties2, IElementProperties3,
        IFrameDraw, IFrameElement, IFrameProperties, IGraphicElement, IPropertySupport, ITransform2D, IPersistVariant
    {
        /// <summary>
        /// Set by Activate and cleared by Deactivate; null means inactive, which makes HitTest
        /// return false and turns RefreshTracker and UpdateElementSpatialRef into no-ops.
        /// </summary>
        protected IDisplay m_cachedDisplay;
        private ISelectionTracker m_selectionTracker;
        /// <summary>
        /// The element's only geometry, null until one is assigned or loaded; bounds, outline, hit
        /// testing, transforms, cloning and persistence all read this envelope.
        /// </summary>
        protected IEnvelope m_extent;
        /// <summary>
        /// Target spatial reference set through SpatialReference; it is reported when there is no
        /// extent and is the projection target in UpdateElementSpatialRef.
        /// </summary>
        private ISpatialReference m_spatialReference;
        /// <summary>
        /// Mirrored to the selection tracker by the Locked setter, while Load writes this field
        /// directly.
        /// </summary>
        private bool m_locked;

        public BaseLongitudinalProfileElement()
        {
            // Name and Type start as empty strings rather than null, and ReferenceScale starts at
            // 1.0.
            Name = string.Empty;
            ReferenceScale = 1.0;
            Type = string.Empty;
            // The tracker must exist before the Locked setter or RefreshTracker run, since both
            // dereference it without a null check.
            InitializeSelectionTracker();
            InitializeBorder();
        }

        private void InitializeSelectionTracker()
        {
            // Only the handles are configured here; the tracker's display and geometry are filled
            // in later by RefreshTracker.
            m_selectionTracker = new EnvelopeTrackerClass
            {
                ShowHandles = true
            };
        }

        private void InitializeBorder()
        {
            // The default border is a dotted line symbol named "Profile border" with a gap of 10
            // around the element.
            Border = new SymbolBorderClass
            {
                Name = "Profile border",
                Gap = 10
            };

            ((ISymbolBorder) Border).LineSymbol =
               GraphicalUtils.CreateSimpleLineSymbol(esriSimpleLineStyle.esriSLSDot, 1, 0) as ILineSymbol;
        }

        #region IElement

        public void Activate(IDisplay display)
        {
            m_cachedDisplay = display;

            // Points the tracker at the newly cached display and the current extent.
            RefreshTracker();
        }

        public void Deactivate()
        {
            m_cachedDisplay = null;
            // Until the next Activate, HitTest returns false and tracker refreshes are skipped.
            m_selectionTracker.Deactivate();
        }

        /// <summary>
        /// Empty in the base; DrawDraftMode and DrawForeground both route here, so an override is
        /// the single drawing entry point for both modes.
        /// </summary>
        public virtual void Draw(IDisplay display, ITrackCancel trackCancel)
        {
        }

        public IGeometry Geometry
        {
            get { return m_extent.CreateRectanglePolygon(); }
            set
            {
                // Only the envelope of the incoming geometry is kept, so any shape becomes its
                // bounding rectangle; a null or empty value clears the extent, and an active
                // element then has the extent projected to its spatial reference.
                m_extent = !value.IsNullOrEmpty() ? value.Envelope : null;
                UpdateElementSpatialRef();
            }
        }

        public bool HitTest(double x, double y, double tolerance)
        {
            if (m_cachedDisplay == null)
            {
                return false;
            }

            if (m_extent == null || m_extent.IsEmpty)
            {
                return false;
            }

            // The bounds are widened by the tolerance on every side and compared strictly: with
            // XMin 0, XMax 10 and tolerance 1, x = 10.5 hits but x = 11 does not.
            return x < m_extent.XMax + tolerance && x > m_extent.XMin - tolerance &&
                   y < m_extent.YMax + tolerance && y > m_extent.YMin - tolerance;
        }

        public bool Locked
        {
            get { return m_locked; }
            set
            {
                m_locked = value;
                // Keeps the tracker's lock state equal to the element's.
                m_selectionTracker.Locked = m_locked;
            }
        }

        /// <summary>
        /// Fills the caller's envelope in place; a null bounds is ignored, and a missing extent
        /// yields an empty envelope.
        /// </summary>
        public void QueryBounds(IDisplay display, IEnvelope bounds)
        {
            if (bounds == null)
            {
                return;
            }

            if (m_extent != null)
            {
                bounds.XMax = m_extent.XMax;
                bounds.XMin = m_extent.XMin;
                bounds.YMax = m_extent.YMax;
                bounds.YMin = m_extent.YMin;
            }
            else
            {
                bounds.SetEmpty();
            }
        }

        public void QueryOutline(IDisplay display, IPolygon outline)
        {
            if (outline == null)
            {
                return;
            }

            if (m_extent != null)
            {
                // The outline is emptied and given the extent's spatial reference before
                // SetRectangle writes the rectangle, so no earlier segments remain.
                outline.SetEmpty();
                outline.SpatialReference = m_extent.SpatialReference;
                var segColl = (ISegmentCollection)outline;
                segColl.SetRectangle(m_extent);
            }
            else
            {
                outline.SetEmpty();
            }
        }

        public ISelectionTracker SelectionTracker
        {
            get { return m_selectionTracker; }
        }

        #endregion

        #region IElementProperties

        public IBackground Background { get; set; }

        public IBorder Border { get; set; }

        /// <summary>
        /// Fixed at false; any assigned value is discarded.
        /// </summary>
        public bool AutoTransform
        {
            get { return false; }
            set { }
        }

        public object CustomProperty { get; set; }

        public string Name { get; set; }

        public string Type { get; set; }

        public IShadow Shadow { get; set; }

        #endregion

        #region IElementProperties2

        public bool CanRotate()
        {
            return false;
        }

        public double ReferenceScale { get; set; }

        #endregion

        #region IElementProperties3
        /// <summary>
        /// The anchor is fixed at the center point, and assignments are ignored.
        /// </summary>
        public esriAnchorPointEnum AnchorPoint
        {
            get { return esriAnchorPointEnum.esriCenterPoint; }
            set { }
        }

        public bool FixedAspectRatio { get; set; }

        public bool FixedSize
        {
            get { return false; }
        }

        #endregion

        #region IFrameProperties

        public ISpatialReference SpatialReference
        {
            get
            {
                // An existing extent's own spatial reference takes precedence over the stored
                // value.
                return m_extent != null ? m_extent.SpatialReference : m_spatialReference;
            }
            set
            {
                m_spatialReference = value;
                if (m_extent != null)
                {
                    // The reference is stamped onto the extent without projecting its coordinates,
                    // unlike UpdateElementSpatialRef, which projects.
                    m_extent.SpatialReference = value;
                }
            }
        }

        #endregion

        #region ITransform2D

        /// <remarks>
        ///  if I didn't include the checks against null it would throw exceptions when ArcMap is deactivating the tool
        /// </remarks>
        public void Move(double dx, double dy)
        {
            // Each transform skips a null or empty extent, edits the extent in place, passes it
            // back through the Geometry setter for reprojection, and then refreshes the tracker.
            if (m_extent != null && !m_extent.IsEmpty)
            {
                ((ITransform2D)m_extent).Move(dx, dy);
                Geometry = m_extent;
                RefreshTracker();
            }
        }

        public void MoveVector(ILine v)
        {
            if (m_extent != null && !m_extent.IsEmpty)
            {
                ((ITransform2D)m_extent).MoveVector(v);
                Geometry = m_extent;
                RefreshTracker();
            }
        }

        public void Rotate(IPoint origin, double rotationAngle)
        {
            if (m_extent != null && !m_extent.IsEmpty)
            {
                ((ITransform2D)m_extent).Rotate(origin, rotationAngle);
                Geometry = m_extent;
                RefreshTracker();
            }
        }

        public void Scale(IPoint origin, double sx, double sy)
        {
            if (m_extent != null && !m_extent.IsEmpty)
            {
                ((ITransform2D)m_extent).Scale(origin, sx, sy);
                Geometry = m_extent;
                RefreshTracker();
            }
        }

        public void Transform(esriTransformDirection direction, ITransformation transformation)
        {
            if (m_extent != null && !m_extent.IsEmpty)
            {
                // The extent is transformed as a rectangle polygon and its envelope taken
                // afterwards, so a transformation that rotates or skews leaves the bounding
                // rectangle of the result.
                var polyExtent = m_extent.CreateRectanglePolygon();
                ((ITransform2D)polyExtent).Transform(direction, transformation);
                m_extent = polyExtent.Envelope;
                Geometry = m_extent;
                RefreshTracker();
            }
        }

        #endregion

        #region IFrameDraw

        /// <summary>
        /// Draws nothing; the Background property is not painted here.
        /// </summary>
        public void DrawBackground(IDisplay display, ITrackCancel cancelTracker)
        {
        }

        public void DrawDraftMode(IDisplay display, ITrackCancel cancelTracker)
        {
            // Draft mode renders exactly like the foreground.
            Draw(display, cancelTracker);
        }

        public void DrawForeground(IDisplay display, ITrackCancel cancelTracker)
        {
            Draw(display, cancelTracker);
        }

        public bool DraftMode { get; set; }

        #endregion

        #region IGraphicElement

        public object Object
        {
            get { return null; }
        }

        public int Thumbnail
        {
            get { return 0; }
        }

        public UID ID
        {
            get
            {
                // Built from the runtime type's GUID in braces, so each subclass reports the Guid
                // from its own attribute.
                var uid = new UIDClass
                {
                    Value = "{" + GetType().GUID + "}"
                };
                return uid;
            }
        }

        #endregion

        #region IPersistVariant

        public virtual void Load(IVariantStream stream)
        {
            // Values are read in the order Save writes them: Name, Type, lock flag,
            // FixedAspectRatio, then XMin, YMin, XMax, YMax. Any exception stops reading silently
            // and keeps whatever was already assigned.
            try
            {
                Name = stream.Read() as string ?? string.Empty;
                Type = stream.Read() as string ?? string.Empty;
                // Writes the field directly, so the tracker's Locked state is not updated here.
                m_locked = (bool) stream.Read();
                FixedAspectRatio = (bool) stream.Read();

                // Provides an envelope with an unknown coordinate system when none exists, so the
                // four coordinates have somewhere to go.
                InitGeometryBeDefaultIfNull();

                m_extent.XMin = Convert.ToDouble(stream.Read());
                m_extent.YMin = Convert.ToDouble(stream.Read());
                m_extent.XMax = Convert.ToDouble(stream.Read());
                m_extent.YMax = Convert.ToDouble(stream.Read());
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// An element without a geometry writes an empty extent.
        /// </summary>
        public virtual void Save(IVariantStream stream)
        {
            // Writes eight values in the order Load reads them; subclasses append their own values
            // after these.
            stream.Write(Name);
            stream.Write(Type);
            stream.Write(m_locked);
            stream.Write(FixedAspectRatio);
            // Without an extent, each coordinate is written as NaN, which Load then reads back
            // into a default envelope.
            stream.Write(m_extent?.XMin ?? double.NaN);
            stream.Write(m_extent?.YMin ?? double.NaN);
            stream.Write(m_extent?.XMax ?? double.NaN);
            stream.Write(m_extent?.YMax ?? double.NaN);
        }

        #endregion

        #region IClone
        /// <summary>
        /// This copies src's values onto this element; the border object is shared, not copied.
        /// </summary>
        public virtual void Assign(IClone src)
        {
            // A source of any other type is ignored, and nothing is copied.
            if (src is BaseLongitudinalProfileElement)
            {
                var clone = (BaseLongitudinalProfileElement)src;

                Name = clone.Name;
                Type = clone.Type;
                // Geometry is copied before SpatialReference, so the spatial reference setter then
                // stamps the copied extent.
                Geometry = clone.Geometry;
                FixedAspectRatio = clone.FixedAspectRatio;
                ReferenceScale = clone.ReferenceScale;
                SpatialReference = clone.SpatialReference;
                // Both elements end up referencing the same border object.
                Border = clone.Border;
            }
        }

        public virtual IClone Clone()
        {
            // Returns null here because InstantiateClone returns null in the base.
            var clone = InstantiateClone();

            if (clone == null)
            {
                return null;
            }

            clone.Name = Name;
            clone.Type = Type;
            clone.Geometry = Geometry;
            clone.FixedAspectRatio = FixedAspectRatio;
            clone.ReferenceScale = ReferenceScale;
            clone.SpatialReference = SpatialReference;
            clone.Border = Border;

            return clone;
        }

        protected virtual BaseLongitudinalProfileElement InstantiateClone()
        {
            return null;
        }

        public virtual bool IsEqual(IClone other)
        {
            // Both comparisons defer to other.Equals(this), so IsEqual and IsIdentical always give
            // the same answer.
            return other.Equals(this);
        }

        public virtual bool IsIdentical(IClone other)
        {
            return other.Equals(this);
        }
        #endregion

        protected void RefreshTracker()
        {
            if (m_cachedDisplay == null)
            {
                return;
            }

            // Because of the as cast, a display that is not an IScreenDisplay leaves the tracker
            // with a null display.
            m_selectionTracker.Display = m_cachedDisplay as IScreenDisplay;

            // The tracker follows the current extent, including null.
            m_selectionTracker.Geometry = m_extent;
        }

        /// <summary>
        /// Updates the element spatial reference.
        /// </summary>
        private void UpdateElementSpatialRef()
        {
            // Projection needs a cached display, a target spatial reference, an extent and a
            // display spatial reference; if any of them is missing, the extent is left untouched.
            if (m_cachedDisplay == null || m_spatialReference == null ||
                m_extent == null || m_cachedDisplay.DisplayTransformation.SpatialReference == null)
            {
                return;
            }

            if (m_extent.SpatialReference == null)
            {
                // An extent without its own spatial reference is assumed to be in the display's
                // before it is projected.
                m_extent.SpatialReference = m_cachedDisplay.DisplayTransformation.SpatialReference;
            }
            // Projects the extent in place to the element's spatial reference and then re-syncs
            // the tracker.
            m_extent.Project(m_spatialReference);
            RefreshTracker();
        }

        protected void InitGeometryBeDefaultIfNull()
        {
            if (m_extent == null)
            {
                // The default extent starts empty, with an unknown coordinate system.
                m_extent = new EnvelopeClass
                {
                    SpatialReference = new UnknownCoordinateSystemClass()
                };
            }
        }

        #region Unused interface methods
        /// <summary>
        /// These IPropertySupport members report that no property applies and apply nothing.
        /// </summary>
        public bool Applies(object pUnk)
        {
            return false;
        }

        public object Apply(object newObject)
        {
            return null;
        }

        public bool CanApply(object pUnk)
        {
            return false;
        }

        public object get_Current(object pUnk)
        {
            return null;
        }
        #endregion



    }
}
