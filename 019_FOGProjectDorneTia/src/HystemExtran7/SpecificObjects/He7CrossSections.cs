using FOG.Interfaces;
using CommonResources = FOG.Common.Properties.Resources;

namespace FOG.Project.HystemExtran7.SpecificObjects
{
    /// <summary>
    /// The cross sections of a HystemExtran 7 project: each a table of width and height, kept as the
    /// points of its row in the cross-section dataset, and edited in the cross-section editor.
    /// </summary>
    public sealed class He7CrossSections : FogCrossingSectionCollection
    {
        private const string ID_PREFIX = "CrossSection";

        public He7CrossSections(ICalveNia project)
            : base(project)
        {
            m_type = new He7CrossSectionType();
        }

        protected override IFOGSpecificObject CreateSpecificObject()
        {
            return new He7CrossSection();
        }

        protected override string GenerateSpecificObjectID()
        {
            return GetFreeID(ID_PREFIX, 1);
        }

        private sealed class He7CrossSection : FOGBaseSpecificObject
        {
            public He7CrossSection()
            {
                m_table = new FOGSpecificObjectTable();
                m_typeObject = new He7CrossSectionType();
            }
        }

        /// <summary>
        /// The one kind of cross section: width and height in metres.
        /// </summary>
        private sealed class He7CrossSectionType : FOGBaseSpecificObjectType
        {
            private const short CROSS_SECTION = 1;

            private static readonly SpecificObjectTypesCollection s_types = CreateTypes();

            public He7CrossSectionType()
            {
                m_types = s_types;
            }

            public override short Default
            {
                get { return CROSS_SECTION; }
            }

            private static SpecificObjectTypesCollection CreateTypes()
            {
                var types = new SpecificObjectTypesCollection(1);
                types.Add(new SpecificObjectInfo(CROSS_SECTION, "CrossSection",
                                                 new[] { CommonResources.CROSS_SECTION_COLUMN_W, CommonResources.CROSS_SECTION_COLUMN_H },
                                                 new[] { "m", "m" }, new bool[2]));
                return types;
            }
        }
    }
}
