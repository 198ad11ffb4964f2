using System;
using System.IO;
using FOG.Interfaces;
using FOG.Project.Results;

namespace FOG.Project.HystemExtran7
{
    /// <summary>
    /// The simulation side of a HystemExtran 7 project. The simulation itself runs in the
    /// HystemExtran program; the project keeps its results.
    /// </summary>
    public sealed class He7Simulation : FogSimulation
    {
        public He7Simulation(ICalveNia project)
            : base(project)
        {
            ResultManager = new He7ResultManager(project);
        }

        /// <summary>
        /// HystemExtran 7 models are computed by the HystemExtran program, not from the map.
        /// </summary>
        public override void StartSimulation(ICalveNia project, int simulationType)
        {
            throw new NotApplicableDataException(FOG.Project.DorneTia.Properties.Resources.HYSTEM_EXTRAN_APPLICATION_IS_NOT_INSTALLED);
        }

        public override void Import(ICalveNia project)
        {
            ((He7ResultManager)ResultManager).ShowManagerDialog();
        }

        public override void Export(ICalveNia project)
        {
            throw new NotApplicableDataException(FOG.Project.DorneTia.Properties.Resources.HYSTEM_EXTRAN_APPLICATION_IS_NOT_INSTALLED);
        }
    }

    /// <summary>
    /// The results of a HystemExtran 7 project, kept in a folder of the computation directory.
    /// </summary>
    public sealed class He7ResultManager : FogSimpleResultManager
    {
        private const string RESULT_DIRECTORY_NAME = "HystemExtranResult";

        public He7ResultManager(ICalveNia project)
            : base(project)
        {
        }

        public override void UpdateLoadedResults()
        {
        }

        public override string ResultRepositoryPath
        {
            get { return IsComputationPathValid ? Path.Combine(ComputationPath, RESULT_DIRECTORY_NAME) : null; }
        }

        protected override bool IsRepositoryItem(IFogResultName resultName)
        {
            return !string.IsNullOrEmpty(ResultRepositoryPath) && resultName.ResultFile != null &&
                   resultName.ResultFile.StartsWith(ResultRepositoryPath, StringComparison.CurrentCultureIgnoreCase);
        }

        protected override void UpdateCurrentResultValueByCurrentResultItem()
        {
        }

        /// <summary>
        /// A result whose file is gone is removed from the list.
        /// </summary>
        protected override bool MustRemoveInvalidResult()
        {
            return Current != null && (string.IsNullOrEmpty(Current.ResultFile) || !File.Exists(Current.ResultFile));
        }

        protected override void UpdateTableValues()
        {
        }
    }
}
