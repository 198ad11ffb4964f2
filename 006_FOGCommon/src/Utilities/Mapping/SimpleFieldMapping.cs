/*
 * Builds and holds mappings from field indices of a target table to one or more field indices of a
 * source table. The mappings are kept in a dictionary keyed by target index, so mapping the same
 * target again replaces the earlier entry. Name-based methods resolve names through FindField on
 * Source and Target, so both must be set before mapping by name. Index-based mapping checks only
 * that indices are non-negative. Lookups return -1 or an empty array for unmapped targets, and a
 * derived class keeps a separate per-target table of value converters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using FOG.Interfaces;

namespace FOG.Common.Utilities.Mapping
{
    public class SimpleFieldMapping : IFogFieldMapping, IFogMultiFieldMapping
    {
        public ITable Source { get; set; }
        public ITable Target { get; set; }

        #region IFogFieldMapping

        /// <summary>
        /// Each single-name interface call wraps its argument in a one-element array and reuses the
        /// multi-source overload, so it keeps the same checks and replace rule.
        /// </summary>
        void IFogFieldMapping.Map(string targetFieldName, string sourceFieldName)
        {
            Map(targetFieldName, new[] {sourceFieldName});
        }

        /// <summary>
        /// The returned exception is discarded, so a missing source field just leaves the target
        /// unmapped, while a missing target field still throws.
        /// </summary>
        void IFogFieldMapping.TryMap(string targetFieldName, string sourceFieldName)
        {
            TryMapWithPossiblyNoSource(targetFieldName, new[] {sourceFieldName});
        }

        void IFogFieldMapping.MapIndices(int targetFieldIndex, int sourceFieldIndex)
        {
            MapIndices(targetFieldIndex, new[] {sourceFieldIndex});
        }

        #endregion

        public IEnumerable<int> MappedTargetIndices
        {
            get { return m_mappingsByTargetIndex.Keys; }
        }

        /// <summary>
        /// Collects source indices from all mappings into a set so an index shared by several
        /// targets appears once: targets 3→{1,2} and 5→{2} give {1,2}.
        /// </summary>
        public IEnumerable<int> GetMappedSourceIndices()
        {
            HashSet<int> result = new HashSet<int>();
            foreach (int sourceIndex in GetMappedSourceIndicesNotDistinct())
            {
                if (!result.Contains(sourceIndex))
                {
                    result.Add(sourceIndex);
                }
            }
            return result;
        }

        public IEnumerable<int> GetMappedSourceIndicesNotDistinct()
        {
            // Keeps repeats and follows the dictionary's enumeration order, so the example above
            // yields 1, 2, 2.
            return m_mappingsByTargetIndex.Values.SelectMany(v => v.SourceIndices);
        }

        public void Map(string targetFieldName, params string[] sourceFieldNames)
        {
            int targetIndex = Target.FindField(targetFieldName);
            // FindField gives a negative index when the name is absent from the table.
            if (targetIndex < 0)
            {
                throw new FogTargetFieldMappingException("Target field are not found in correspondent class")
                          {MissingFieldName = targetFieldName};
            }

            // Every name is resolved before anything is stored, so one missing source name throws
            // and any earlier mapping for this target stays intact. An empty name list passes the
            // check and maps the target to no sources.
            int[] sourceIndices = sourceFieldNames.Select(n => Source.FindField(n)).ToArray();
            if (sourceIndices.Any(i => i < 0))
            {
                // The names are looked up again to report the first one that is missing.
                throw new FogSourceFieldMappingException("Source fields are not found in correspondent class")
                          {MissingFieldName = sourceFieldNames.First(n => Source.FindField(n) < 0)};
            }

            m_mappingsByTargetIndex[targetIndex] = new TargetFieldMapping(targetIndex) {SourceIndices = sourceIndices};
        }

        /// <summary>
        /// Only the sign is checked, not the tables' field counts, so an index past the last field
        /// is accepted here.
        /// </summary>
        public void MapIndices(int targetIndex, params int[] sourceIndices)
        {
            if (targetIndex < 0)
            {
                throw new ArgumentOutOfRangeException("targetIndex");
            }
            if (sourceIndices.Any(i => i < 0))
            {
                throw new ArgumentOutOfRangeException("sourceIndices");
            }

            m_mappingsByTargetIndex[targetIndex] =
                                        new TargetFieldMapping(targetIndex) {SourceIndices = sourceIndices};
        }

        /// <summary>
        /// Works like Map, except that a missing source field is returned as an exception object
        /// rather than thrown, and nothing is stored. A null return means the mapping was stored.
        /// </summary>
        public FogSourceFieldMappingException TryMapWithPossiblyNoSource(string targetFieldName,
                                                                         params string[] sourceFieldNames)
        {
            int targetIndex = Target.FindField(targetFieldName);
            if (targetIndex < 0)
            {
                throw new FogTargetFieldMappingException("Target field are not found in correspondent class")
                          {MissingFieldName = targetFieldName};
            }

            int[] sourceIndices = sourceFieldNames.Select(n => Source.FindField(n)).ToArray();
            if (sourceIndices.Any(i => i < 0))
            {
                return new FogSourceFieldMappingException("Source fields are not found in correspondent class")
                           {MissingFieldName = sourceFieldNames.First(n => Source.FindField(n) < 0)};
            }

            m_mappingsByTargetIndex[targetIndex] =
                                        new TargetFieldMapping(targetIndex) {SourceIndices = sourceIndices};
            return null;
        }

        public int GetSourceIndex(int targetIndex)
        {
            TargetFieldMapping mapping;
            if (m_mappingsByTargetIndex.TryGetValue(targetIndex, out mapping))
            {
                // Gives the first source of a multi-source mapping, and -1 when the target was
                // mapped to an empty list.
                return mapping.SourceIndex;
            }
            return -1;
        }

        public int[] GetSourceIndices(int targetIndex)
        {
            TargetFieldMapping mapping;
            if (m_mappingsByTargetIndex.TryGetValue(targetIndex, out mapping))
            {
                // This is the stored array itself, so changing its elements changes the mapping.
                return mapping.SourceIndices;
            }
            return new int[0]; 
        }

        private readonly Dictionary<int, TargetFieldMapping> m_mappingsByTargetIndex =
            new Dictionary<int, TargetFieldMapping>();

        #region Nested type: TargetFieldMapping

        private class TargetFieldMapping
        {
            public TargetFieldMapping(int targetIndex)
            {
                TargetIndex = targetIndex;
            }

            public int TargetIndex { get; private set; }

            public int[] SourceIndices { get; set; }

            /// <summary>
            /// The getter reports -1 for an empty list. The setter only works while SourceIndices
            /// is still null, and then makes it a one-element list.
            /// </summary>
            public int SourceIndex
            {
                get { return SourceIndices.Length > 0 ? SourceIndices[0] : -1; }
                set
                {
                    if (SourceIndices != null)
                    {
                        throw new InvalidOperationException(
                            "Property setting is allowed for empty target index list only");
                    }
                    SourceIndices = new[] {value};
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Converters are stored apart from field mappings, so a target can have a converter without a
    /// source, and remapping a target leaves its converter in place.
    /// </summary>
    public class FieldMappingWithConverters : SimpleFieldMapping, IFieldMappingWithConverters
    {
        public void MapConverterToTarget(string targetFieldName, IFogValueConverter converter)
        {
            int targetIndex = Target.FindField(targetFieldName);

            // Unlike the base mapping methods, a missing target raises InvalidOperationException.
            // Registering again for the same target replaces the converter.
            if (targetIndex < 0)
            {
                throw new InvalidOperationException("Target field is not found in correspondent class");
            }
            m_convertersByTargetIndices[targetIndex] = converter;
        }

        public IFogValueConverter GetTargetConverter(int targetIndex)
        {
            IFogValueConverter result;
            if (m_convertersByTargetIndices.TryGetValue(targetIndex, out result))
            {
                return result;
            }
            // Null means no converter was registered for this target index.
            return null;
        }

        private readonly Dictionary<int, IFogValueConverter> m_convertersByTargetIndices =
            new Dictionary<int, IFogValueConverter>();
    }
}
