namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGMessage.
  /// </summary>
  public interface IFogMessage
  {
    FogMessageType MessageType { get; set; }

    string Text { get; set; }
  }
}
