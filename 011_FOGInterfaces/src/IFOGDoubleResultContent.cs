/*
 * Holds a single double value as result content.
 */
namespace FOG.Interfaces
{
  public interface IFOGDoubleResultContent : IFOGValueResultContent
  {
    double Value { set; get; }
  }
}
