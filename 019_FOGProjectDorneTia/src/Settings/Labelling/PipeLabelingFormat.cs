/*
 * Pipe labelling format: uses the three-sewer-system colours, with Clone overridden so that a copy
 * is again a PipeLabelingFormat.
 */
using FOG.Interfaces;
using FOG.Common;
using Fog.Application.Settings;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    class PipeLabelingFormat : ThreeSewerSystemLabelingFormat, IPipeLabelingFormat
    {
        #region IFogClone Members

        public override IFogClone Clone()
        {
            PipeLabelingFormat newInstance = new PipeLabelingFormat();
            newInstance.Assign(this);
            return newInstance;
        }
        #endregion
    }
}
