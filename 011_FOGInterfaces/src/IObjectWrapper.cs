/*
 * Wraps an untyped value with display text, and redeclares ToString.
 */
namespace FOG.Interfaces
{
  public interface IObjectWrapper
  {
    object Value { get; set; }

    string Text { get; set; }

    string ToString();
  }
}
