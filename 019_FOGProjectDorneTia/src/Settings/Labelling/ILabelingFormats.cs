namespace FOG.Project.DorneTia.Settings.Labelling
{
  /// <summary>
  /// Label format of the manhole layer.
  /// </summary>
  public interface IManholeLabelingFormat : ILabelingFormat
  {
  }

  /// <summary>
  /// Label format of the pipe layer: colours per sewer system, as the three-sewer format.
  /// </summary>
  public interface IPipeLabelingFormat : IThreeSewerSystemLabelingFormat
  {
  }
}
