/*
 * Carries the optional inputs for building one area: a dialog flag that is true by default, custom
 * field values, a parent row, runoff assignments and a dictionary of other parameters. Clone and
 * Assign share CustomValues and ParentRow by reference, while Connections and OtherParameters are
 * copied through their own Clone or Assign.
 */
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Catchment.Construction
{
    /// <summary>
    /// Provides custom parameters with standard TableBuffer to be passed on
    /// area construction.
    /// </summary>
    public class FogAreaConstructionParameters : IFogAreaConstructionParameters, IFogClone
    {
        public FogAreaConstructionParameters()
        {
            // The dictionary is created here because Assign writes into the existing dictionary
            // instead of replacing it.
            OtherParameters = new SimpleParametersDictionary();
            ShowDialog = true;
        }

        public bool ShowDialog { get; set; }

        public IFogPartialRowBuffer CustomValues { get; set; }
        public IFogRow ParentRow { get; set; }

        /// <summary>
        /// Optional structure to handle runoff in special cases.
        /// </summary>
        public IFogRunoffAreaAssignment Connections { get; set; }
        public ISimpleParametersDictionary OtherParameters { get; set; }

        #region IFogClone Members

        public void Assign(IFogClone originalObject)
        {
            // Throws InvalidCastException if the object is not an IFogAreaConstructionParameters.
            var original = (IFogAreaConstructionParameters)originalObject;
            ShowDialog = original.ShowDialog;
            CustomValues = original.CustomValues;
            ParentRow = original.ParentRow;
            // A null Connections on the original stays null instead of being cloned.
            Connections = original.Connections != null ? (IFogRunoffAreaAssignment)original.Connections.Clone() : null;
            OtherParameters.Assign(original.OtherParameters);
        }

        public IFogClone Clone()
        {
            return new FogAreaConstructionParameters
                   {
                       ShowDialog = ShowDialog,
                       CustomValues = CustomValues,
                       ParentRow = ParentRow,
                       Connections = Connections != null ? (IFogRunoffAreaAssignment)Connections.Clone() : null,
                       OtherParameters = (ISimpleParametersDictionary)OtherParameters.Clone()
                   };
        }

        #endregion
    }
}
