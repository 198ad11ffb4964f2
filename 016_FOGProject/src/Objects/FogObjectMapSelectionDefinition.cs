/*
 * Describes one map selection request: the selected geometry, the group it is searched in, and the
 * field that receives the result. FogObjectMapSelectionProcessor calls Validate before any
 * processing.
 */
namespace FOG.Project.Objects
{
    using System;
    using ESRI.ArcGIS.Geometry;
    using FOG.Interfaces;

    public class FogObjectMapSelectionDefinition : IFogObjectMapSelectionDefinition
    {
        public IGeometry Selection
        {
            get;
            set;
        }

        public string GroupName
        {
            get;
            set;
        }

        public string TargetFieldName
        {
            get;
            set;
        }

        /// <summary>
        /// Checks in declaration order and throws for the first missing value; an empty string
        /// counts as missing for both names.
        /// </summary>
        public void Validate()
        {
            if (Selection == null)
            {
                throw new InvalidOperationException("Selection is not initialized");
            }

            if (String.IsNullOrEmpty(GroupName))
            {
                throw new InvalidOperationException("GroupName is not initialized");
            }

            if (String.IsNullOrEmpty(TargetFieldName))
            {
                throw new InvalidOperationException("TargetFieldName is not initialized");
            }
        }
    }
}
