/*
 * Defines three sewer system kinds and a labelling format that adds one colour to the surface
 * format.
 */
using System.Drawing;
using FOG.Project.DorneTia.Settings.Labelling;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    public enum ThreeSewerSystemType
    {
        /// <summary>
        /// Numbering starts at 1, so Storm is 2, Sanitary is 3, and default value 0 matches no
        /// member.
        /// </summary>
        Combined = 1,
        Storm,
        Sanitary,
    }

    public interface IThreeSewerSystemLabelingFormat: ISurfaceSewerSystemLabelingFormat
    {
        Color SeparateColor { get; set; }
    }
}
