/*
 * Collects messages singly or in bulk, filters them by type, and carries a settable worst message
 * type.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGMessages.
  /// </summary>
  public interface IFogMessages : IEnumerable<IFogMessage>
  {
    void Add(IFogMessage message);

    void Add(IEnumerable<IFogMessage> messages);

    FogMessageType WorstMessageType { get; set; }

    IEnumerable<IFogMessage> GetMessagesOfType(FogMessageType messageType);
  }
}
