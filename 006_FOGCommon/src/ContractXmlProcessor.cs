/*
 * Base for the XML contract reader and writer: it holds the stream they close and makes Dispose
 * run the overridable Close.
 */
using System;
using System.IO;

namespace FOG.Common
{
    public abstract class ContractXmlProcessor : IDisposable 
    {
        protected Stream m_serializationStream = null;

        public virtual void Close()
        {
            if (m_serializationStream != null)
                m_serializationStream.Close();
        }
        #region IDisposable Members

        public void Dispose()
        {
            Close();
        }
        #endregion
    }
}
