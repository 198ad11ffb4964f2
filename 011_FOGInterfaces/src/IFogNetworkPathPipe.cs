namespace FOG.Interfaces
{
  public interface IFogNetworkPathPipe : INetworkIdentifiableEx, INetworkIdentifiable
  {
    /// <summary>
    /// Should be used only for compatibility with new and previous network implenetation
    /// </summary>
    string FromManholeID { get; set; }

    /// <summary>
    /// Should be used only for compatibility with new and previous network implenetation
    /// </summary>
    string ToManholeID { get; set; }

    /// <summary>
    /// Reverses the pipe direction, swapping its ends.
    /// </summary>
    void InvertOrientation();
    
    /// <summary>
    /// True when the pipe was drawn against the flow direction.
    /// </summary>
    bool IsPipeDigitizedAgainstLogicalDirection { get; set; }

    IFogNetworkPathStructureArray Structures { get; }
  }
}
