/*
 * Result content holding two doubles, exposed as FromValue and ToValue. The constructors either
 * set both to one value, set them to two separate values, or leave both at 0.0.
 */
using FOG.Interfaces;


namespace FOG.GraphControls.ConstructPrimitive
{
    internal class FOGDouble2ResultContent : FOGBaseResultContent, IFOGDouble2ResultContent
    {
        protected double m_fromValue;
        protected double m_toValue;

        public double FromValue
        {
            get
            {
                return m_fromValue;
            }
            set
            {
                m_fromValue = value;
            }
        }

        public double ToValue
        {
            get
            {
                return m_toValue;
            }
            set
            {
                m_toValue = value;
            }
        }

        public FOGDouble2ResultContent()
        {
        }

        /// <summary>
        /// Single-value form: both ends get the same number, so new FOGDouble2ResultContent(2.5)
        /// reads as 2.5 to 2.5.
        /// </summary>
        public FOGDouble2ResultContent(double value)
        {
            m_fromValue = value;
            m_toValue = value;
        }

        /// <summary>
        /// Arguments are kept in the order given; no check that fromValue is below toValue.
        /// </summary>
        public FOGDouble2ResultContent(double fromValue, double toValue)
        {
            m_fromValue = fromValue;
            m_toValue = toValue;
        }
    }
}
