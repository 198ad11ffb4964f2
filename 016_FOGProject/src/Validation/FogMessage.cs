/*
 * Plain holder pairing a message type with its text.
 */
namespace FOG.Project.Validation
{
    using FOG.Interfaces;

    public class FogMessage : IFogMessage
    {
        #region IFogMessage Members

        public FogMessageType MessageType { get; set; }

        public string Text { get; set; }

        #endregion
    }
}
