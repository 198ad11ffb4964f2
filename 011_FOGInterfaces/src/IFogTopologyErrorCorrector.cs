namespace FOG.Interfaces
{
    public interface IFogTopologyErrorCorrector
    {
        IFogProgressBar ProgressDialog { get; set; }

        /// <summary>
        /// Returns false if the error could not be fixed.
        /// </summary>
        bool FixTopologyError(IFogTopologyErrorDefinition error);

        /// <summary>
        /// Project structure the corrector works on.
        /// </summary>
        IFogStructure Structure { get; set; }
    }
}
