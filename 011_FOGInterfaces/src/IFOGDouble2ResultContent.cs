/*
 * Holds a from-value and a to-value, both doubles, as result content.
 */
namespace FOG.Interfaces
{
  public interface IFOGDouble2ResultContent : IFOGValueResultContent
  {
    double FromValue { set; get; }
    double ToValue { set; get; }
  }
}
