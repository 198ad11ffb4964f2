/*
 * Message logger that appends each message to a FogSimpleMessages collection, created in the
 * constructor and exposed through Messages.
 */
using FOG.Interfaces;

namespace FOG.Project.ExportImport
{
    public class SimpleMessageLogger : ISimpleMessageLogger
    {
        public SimpleMessageLogger()
        {
            Messages = new FogSimpleMessages();
        }
        #region ISimpleMessageLoger Members

        public IFogSimpleMessages Messages { get; private set; }

        public void Add( string message )
        {
            Messages.Add( message );
        }

        #endregion
    }
}
