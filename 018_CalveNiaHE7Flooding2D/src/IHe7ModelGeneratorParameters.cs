/*
 * Declares the settings of one model generator record. These are its name, its input and output
 * names and an elevation data directory. The rest are nullable numbers for spacing,
 * generalization, triangle area, smoothing, curbs, peaks and sinks.
 */
using FOG.Interfaces;

namespace CalveNia.HE7Flooding2D
{
  internal interface IHe7ModelGeneratorParameters : IFogParameter
  {
    string Name { get; set; }

    string ModelInputName { get; set; }

    string ModelOutputName { get; set; }

    string ElevationDataDirectory { get; set; }

    double? SuperbinSpacing { get; set; }

    double? GeneralizationDistance { get; set; }

    double? GeneralizationDistanceCurbs { get; set; }

    double? InterpolationSpacing { get; set; }

    double? TargetTriangleArea { get; set; }

    double? SmoothingLength { get; set; }

    double? SmoothingStretch { get; set; }

    double? CurbUncertainty { get; set; }

    double? DeletePeaksValue { get; set; }

    double? SinkSmoothDepth { get; set; }
  }
}
