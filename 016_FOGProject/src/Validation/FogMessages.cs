using System.Collections;
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project.Validation
{
    /// <summary>
    /// All messages about applying of all validators.
    /// </summary>
    public class FogMessages : IFogMessages
    {
        /// <summary>
        /// Every added message is kept here in arrival order, so enumeration shows messages in the
        /// order they were added whatever their type.
        /// </summary>
        private readonly List<IFogMessage> m_messagesList = new List<IFogMessage>();
        private readonly Dictionary<FogMessageType, IList<IFogMessage>> m_messagesByType = new Dictionary<FogMessageType, IList<IFogMessage>>();

        /// <summary>
        /// Initializes a new instance of the <see cref="FogMessages"/> class.
        /// </summary>
        public FogMessages()
        {
            // Info is the starting floor, so an empty collection reports Info as its worst type.
            WorstMessageType = FogMessageType.Info;
        }

        /// <summary>
        /// Adds the message.
        /// </summary>
        /// <param name="message">The message.</param>
        public void Add(IFogMessage message)
        {
            m_messagesList.Add(message);

            IList<IFogMessage> messagesForType;
            // Each type's list is created on first use, so a type never added has no key at all.
            if (!m_messagesByType.TryGetValue(message.MessageType, out messagesForType))
            {
                m_messagesByType[message.MessageType] = messagesForType = new List<IFogMessage>();
            }

            messagesForType.Add(message);

            // Relies on the enum's numeric order ranking severity; the worst type only rises,
            // since nothing here removes messages.
            if (message.MessageType > WorstMessageType)
            {
                WorstMessageType = message.MessageType;
            }
        }

        /// <summary>
        /// Adds the enumeration of messages to the structure.
        /// </summary>
        /// <param name="messages">The messages.</param>
        public void Add(IEnumerable<IFogMessage> messages)
        {
            // A null sequence is treated as empty rather than thrown on.
            if (messages == null)
            {
                return;
            }

            foreach (IFogMessage message in messages)
            {
                Add(message);
            }
        }

        /// <summary>
        /// Gets the type of the worst message.
        /// </summary>
        /// <value>The type of the worst message.</value>
        public FogMessageType WorstMessageType { get; set; }

        /// <summary>
        /// Returns enumeration of messages of the particular type.
        /// </summary>
        /// <param name="messageType">Type of the message.</param>
        /// <returns>Enumeration of messages.</returns>
        public IEnumerable<IFogMessage> GetMessagesOfType(FogMessageType messageType)
        {
            IList<IFogMessage> messages = null;
            // Returns null, not an empty sequence, for a type never added, so callers must check
            // before enumerating.
            m_messagesByType.TryGetValue(messageType, out messages);

            return messages;
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// An enumerator that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<IFogMessage> GetEnumerator()
        {
            return m_messagesList.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// An enumerator that can be used to iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
