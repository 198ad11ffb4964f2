using System;

namespace CalveNia.HE7Flooding2D
{
    /// <summary>
    /// A message of a started program: an error, or how it finished or ended.
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        public enum MessageType
        {
            SUCCESS,
            FAILED,
            ERROR
        }

        public MessageEventArgs(int id, string message, MessageType type)
        {
            Id = id;
            Message = message;
            Type = type;
        }

        public int Id { get; private set; }

        public string Message { get; private set; }

        public MessageType Type { get; private set; }
    }
}
