namespace FOG.Interfaces
{
  /// <summary>
  /// A sketched manhole that becomes a brand new manhole when saved.
  /// </summary>
  public interface INewManholeToCreate : IManholeToCreate
  {
  }
}
