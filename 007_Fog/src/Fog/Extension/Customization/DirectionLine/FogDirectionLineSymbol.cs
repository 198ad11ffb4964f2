/*
 * This line symbol draws a base line symbol and then an arrow marker at the curve's midpoint,
 * rotated to follow the line. SetupDC only stores the device context and transformation, and Draw
 * passes them to both inner symbols, so SetupDC must come before Draw. Width, ROP2, map level,
 * boundary and property support delegate to the base symbol, while setting Color changes both
 * symbols. Variant streams hold the arrow symbol, base symbol and direction in that order, and XML
 * holds them as named elements.
 */
using System.Drawing;

using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.ADF;
using ESRI.ArcGIS.ADF.CATIDs;
using FOG.Interfaces;
using FOG.Common;

namespace Fog.Extension.Customization.DirectionLine
{
    public abstract class FogDirectionLineSymbol : IFOGDirectedLineSymbol, ISymbol, ILineSymbol, IPersistVariant, IClone, IDisplayName, IMapLevel, IXMLSerialize, IPropertySupport
    {
        /// <summary>
        /// The wrapped line symbol; most members call into it, so BaseSymbol must be assigned
        /// before use.
        /// </summary>
        protected ILineSymbol m_baseSymbol = null;
        /// <summary>
        /// Saved by SetupDC and cleared by ResetDC; Draw hands this handle and the transformation
        /// to both inner symbols.
        /// </summary>
        protected int m_hDC;
        protected ITransformation m_transformation = null;

        public abstract IClone Clone();

        #region Constructors

        protected FogDirectionLineSymbol()
        {
            // By default the arrow points from the line's start toward its end and uses a new
            // arrow marker.
            FromToDirection = true;
            ArrowSymbol = new ArrowMarkerSymbolClass();
        }
        #endregion

        /// <summary>
        /// Reused as the output of QueryPoint, so Draw does not allocate a new midpoint on every
        /// call.
        /// </summary>
        protected IPoint m_outPoint = new PointClass();
        protected IPolygon m_arrowBoundary = new PolygonClass();
        
        #region IFOGDirectedLineSymbol Members

        public bool FromToDirection { get; set; }
        
        /// <summary>
        /// The size lives on the arrow marker itself; there is no separate field.
        /// </summary>
        public double ArrowSize
        {
            get { return ArrowSymbol.Size; }
            set { ArrowSymbol.Size = value; }
        }
        
        public IMarkerSymbol ArrowSymbol { get; set; }

        /// <summary>
        /// Setting the base symbol also copies its color to the arrow, so both draw in one color.
        /// The value must not be null, because its Color is read.
        /// </summary>
        public ILineSymbol BaseSymbol
        {
            get { return m_baseSymbol; }
            set
            {
                m_baseSymbol = value;
                ArrowSymbol.Color = m_baseSymbol.Color;
            }
        }
        #endregion

        #region ISymbol Members

        /// <summary>
        /// Draws the base line first, then draws the arrow on top for curves only. Any exception is
        /// swallowed, so a failed draw reports nothing.
        /// </summary>
        public virtual void Draw(IGeometry Geometry)
        {
            try
            {
                ((ISymbol)m_baseSymbol).SetupDC(m_hDC, m_transformation);
                ((ISymbol)m_baseSymbol).Draw(Geometry);
                ((ISymbol)m_baseSymbol).ResetDC();

                if (Geometry is ICurve)
                {
                    //retrieve a midpoint and tangent of the line. 
                    ICurve curve = (ICurve)Geometry;
                    // A fraction of 0.5 with asRatio true gives the point halfway along the
                    // curve's length.
                    curve.QueryPoint(esriSegmentExtension.esriNoExtension, 0.5, true, m_outPoint);
                    double len = 1.0;
                    ILine tangent = new LineClass();
                    // Tangent of length 1 at the same midpoint; only its angle is used.
                    curve.QueryTangent(esriSegmentExtension.esriNoExtension, 0.5, true, len, tangent);
                    //get the angle to rotate the arrow symbol

                    double symAngle = CommonUtils.ConvertRadiansToDegrees(tangent.Angle);
                    // Example: a line running due north has a tangent angle of π/2, giving 90°.
                    // With FromToDirection false the arrow turns to 270° and points back toward
                    // the start.
                    if (!FromToDirection) symAngle += 180.0;
                    ArrowSymbol.Angle = symAngle;

                    ((ISymbol)ArrowSymbol).SetupDC(m_hDC, m_transformation);
                    ((ISymbol)ArrowSymbol).Draw(m_outPoint);
                    ((ISymbol)ArrowSymbol).ResetDC();
                }
            }
            catch
            {
            }
        }

        public void QueryBoundary(int hDC, ITransformation displayTransform, IGeometry Geometry, IPolygon boundary)
        {
            ((ISymbol)m_baseSymbol).QueryBoundary(hDC, displayTransform, Geometry, boundary);
        }
        
        public esriRasterOpCode ROP2
        {
            get { return ((ISymbol)m_baseSymbol).ROP2; }
            set { ((ISymbol)m_baseSymbol).ROP2 = value; }
        }
        
        /// <summary>
        /// Clears only the stored context; Draw already resets the inner symbols itself.
        /// </summary>
        public void ResetDC()
        {
            m_hDC = 0;
            m_transformation = null;
        }
        
        public void SetupDC(int hDC, ITransformation Transformation)
        {
            m_hDC = hDC; 
            m_transformation = Transformation;
        }

        #endregion

        #region ILineSymbol Members

        public IColor Color
        {
            get { return m_baseSymbol.Color; }
            set
            {
                m_baseSymbol.Color = value;
                ArrowSymbol.Color = value;
            }
        }

        public double Width
        {
            get { return m_baseSymbol.Width; }
            set { m_baseSymbol.Width = value; }
        }
        #endregion

        #region IPersistVariant Members

        public UID ID
        {
            get
            {
                UID uid = new UIDClass();
                uid.Value = GetType().GUID.ToString("B");
                return uid;
            }
        }
        
        /// <summary>
        /// Reads the three values in the order Save writes them, so changing one side means
        /// changing the other. It sets the base field directly, so the arrow color is not copied
        /// from the base symbol.
        /// </summary>
        public virtual void Load(IVariantStream Stream)
        {
            ArrowSymbol = (IMarkerSymbol)Stream.Read();
            m_baseSymbol = (ILineSymbol)(Stream.Read());
            FromToDirection = (bool)Stream.Read();
        }
        
        public virtual void Save(IVariantStream Stream)
        {
            Stream.Write(ArrowSymbol);
            Stream.Write(m_baseSymbol);
            Stream.Write(FromToDirection);
        }

        /// <summary>
        /// Copies into the existing arrow and base symbol objects instead of replacing them.
        /// Nothing happens when src is not a directed line symbol or this symbol has no base symbol
        /// yet.
        /// </summary>
        public virtual void Assign(IClone src)
        {
            if (src is IFOGDirectedLineSymbol && BaseSymbol != null)
            {
                ((IClone)ArrowSymbol).Assign((IClone)((IFOGDirectedLineSymbol)src).ArrowSymbol);
                ((IClone)BaseSymbol).Assign((IClone)((IFOGDirectedLineSymbol)src).BaseSymbol);
                this.FromToDirection = ((IFOGDirectedLineSymbol)src).FromToDirection;
            }
        }

        /// <summary>
        /// Two symbols are equal when both inner symbols match by their own IsEqual and the
        /// direction flag is the same.
        /// </summary>
        public virtual bool IsEqual(IClone other)
        {
            if (other is IFOGDirectedLineSymbol)
            {
                IClone cloneBase1 = (IClone)this.BaseSymbol;
                IClone cloneArrow1 = (IClone)this.ArrowSymbol;
                return ( (cloneBase1.IsEqual((IClone)((IFOGDirectedLineSymbol)other).BaseSymbol)) &&
                        cloneArrow1.IsEqual((IClone)((IFOGDirectedLineSymbol)other).ArrowSymbol) &&
                        ((IFOGDirectedLineSymbol)other).FromToDirection == this.FromToDirection);
            }
            return false;
        }

        /// <summary>
        /// Identical only for the same object reference.
        /// </summary>
        public virtual bool IsIdentical(IClone other)
        {
            return ((object)this == (object)other);
        }

        #endregion

        #region IDisplayName Members

        public string NameString
        {
            get { return "Directed line symbol"; }
        }

        #endregion

        #region IMapLevel Members

       public int MapLevel
        {
            get 
            {
                return ((IMapLevel)m_baseSymbol).MapLevel;
            }
            set 
            {
                ((IMapLevel)m_baseSymbol).MapLevel = value;
            }
        }

        #endregion

        #region IPropertySupport Members

        public bool Applies(object pUnk)
        {
            return ((IPropertySupport)m_baseSymbol).Applies(pUnk);
        }

        public object Apply(object newObject)
        {
            return ((IPropertySupport)m_baseSymbol).Apply(newObject);
        }

        public bool CanApply(object pUnk)
        {
            return ((IPropertySupport)m_baseSymbol).CanApply(pUnk);
        }

        public object get_Current(object pUnk)
        {
            return ((IPropertySupport)m_baseSymbol).get_Current(pUnk);
        }

        #endregion
        #region IXMLSerialize Members

        public virtual void Deserialize(IXMLSerializeData data)
        {
            // Index 0 is the direction flag, the first element that Serialize adds.
            FromToDirection = data.GetBoolean(0);
            // Find locates each symbol by the element name that Serialize gave it.
            ArrowSymbol = (IMarkerSymbol)data.GetObject(data.Find("ArrowSymbol"), "", "");
            m_baseSymbol = (ILineSymbol)data.GetObject(data.Find("BaseSymbol"), "", "");
        }

        /// <summary>
        /// The arrow and base symbols are written as objects of their own, so their properties of
        /// the same names do not mix.
        /// </summary>
        public virtual void Serialize(IXMLSerializeData data)
        {
            data.AddBoolean("DirectionFromTo", FromToDirection);
            data.AddObject("ArrowSymbol", ArrowSymbol);
            data.AddObject("BaseSymbol", m_baseSymbol);
        }

        #endregion
    }
}
