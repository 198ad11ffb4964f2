/*
 * Curve element carrying a single content object instead of a list of values. Each constructor
 * forwards to the FogResultCurveElement base and sets Content to an empty FOGBaseResultContent,
 * which a caller can replace with typed content through the setter.
 */
using FOG.Interfaces;


namespace FOG.GraphControls.ConstructPrimitive
{
    class FOGValueResultElement : FogResultCurveElement, IFOGValueResultElement
    {
        public FOGValueResultElement(string name)
            : base(name)
        {
            // Content is therefore never null right after construction.
            Content = new FOGBaseResultContent();
        }
        
        public FOGValueResultElement(string name, string caption)
            : base (name, caption)
        {
            Content = new FOGBaseResultContent();
        }

        public FOGValueResultElement(string name, string caption, string unit)
            : base(name, caption, unit)
        {
            Content = new FOGBaseResultContent();
        }

        public FOGValueResultElement(string name, string caption, string unit, int zOrder)
            : base(name, caption, unit, zOrder)
        {
            Content = new FOGBaseResultContent();
        }

        #region IValueResultElement Members

        public IFOGBaseResultContent Content
        {
            get;
            set;
        }

        #endregion
    }
}
