namespace FOG.Project.DorneTia.Settings.Labelling
{
  /// <summary>
  /// A text part of a label expression that starts a new label line.
  /// </summary>
  public interface ILineBreakLabelExpression: ITextLabelExpression
  {
  }
}
