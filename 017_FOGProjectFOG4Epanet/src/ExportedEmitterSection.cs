/*
 * Sets up the emitters section over the hydrants table, taking each hydrant's ID and emitter
 * coefficient. GetSectionText is not overridden, so the base class produces the output. The only
 * custom logic is a where clause that keeps hydrants whose coefficient is not null and whose
 * status is not zero.
 */
namespace FOG.Project.FOG4Epanet
{
    using FOG.Interfaces;

    /// <summary>
    /// Класс, реализующий функционал получения данных для записи в INP-файл
    /// секции [EMITTERS] точек приемных устройств
    /// </summary>
    internal sealed class ExportedEmitterSection : ExportedSection
    {
        /// <summary>
        /// The field is static so it can be used inside the base constructor arguments, where
        /// instance members cannot be reached.
        /// </summary>
        private static readonly string HYDRANT_ELEMENT_NAME = EpanetStructureConstants.Hydrants.ELEMENT_NAME;
        /// <summary>
        /// Конструктор объектов ExportedEmitterSection
        /// </summary>
        /// <param name="calveNia">Ссылка на экземпляр класса текущего project-а</param>
        public ExportedEmitterSection(ICalveNia calveNia)
            : base(calveNia, InputSections.Emitters, HYDRANT_ELEMENT_NAME,
                   new FOGEpanetInpField("Junction", 32,
                       new System.Collections.Generic.KeyValuePair<string, string>(
                       HYDRANT_ELEMENT_NAME,
                       EpanetStructureConstants.Hydrants.HYDRANT_ID)),
                   new FOGEpanetInpField("Coefficient", 12,
                       new System.Collections.Generic.KeyValuePair<string, string>(
                       HYDRANT_ELEMENT_NAME,
                       EpanetStructureConstants.Hydrants.EMITTER_COEFF)))
        {
            // The hydrants element must already exist in the project structure when this section
            // is built, because internal column names are resolved to geodatabase names here.
            IFogFields fields = this.m_calveNia.Structure[HYDRANT_ELEMENT_NAME].Fields;
            // For example, this gives "(<coefficient column> IS NOT NULL) AND (<status column> <>
            // 0)".
            string filterWhereFooter = 
                string.Format("({0} IS NOT NULL) AND ({1} <> 0)", 
                    fields.FindESRIName(EpanetStructureConstants.Hydrants.EMITTER_COEFF),
                    fields.FindESRIName(EpanetStructureConstants.Hydrants.STATUS));

            this.m_queryFiltersData.Clear();
            this.m_queryFiltersData.Add(HYDRANT_ELEMENT_NAME,
                new ExportedSection.QueryFilterData(HYDRANT_ELEMENT_NAME,
                    filterWhereFooter, null));
        }
    }
}
