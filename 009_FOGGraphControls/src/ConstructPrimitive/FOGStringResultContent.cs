/*
 * Result content holding one string in Value, starting as an empty string. The pipe curve elements
 * use it for their text-valued AddResultValue overloads.
 */
using System;
using FOG.Interfaces;


namespace FOG.GraphControls.ConstructPrimitive
{

    internal class FOGStringResultContent : FOGBaseResultContent, IFOGStringResultContent
    {
        protected string m_value = String.Empty;

        public string Value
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

        public FOGStringResultContent()
        {
        }

        /// <summary>
        /// Stores the argument as given, so null replaces the empty default.
        /// </summary>
        public FOGStringResultContent(string value)
        {
            m_value = value;
        }
    }
}
