/*
 * Result content holding one double in Value; the parameterless constructor leaves it at 0.0.
 */
using FOG.Interfaces;


namespace FOG.GraphControls.ConstructPrimitive
{

    internal class FOGDoubleResultContent : FOGBaseResultContent, IFOGDoubleResultContent
    {
        protected double m_value;

        public double Value
        {
            get
            {
                return m_value;
            }
            set
            {
                m_value = value;
            }
        }

        public FOGDoubleResultContent()
        {
        }

        /// <summary>
        /// Used by the numeric AddResultValue overloads of the pipe and manhole curve elements.
        /// </summary>
        public FOGDoubleResultContent(double value)
        {
            m_value = value;
        }
    }
}
