/*
 * Inserts a batch of new features into one named element of the structure through a single insert
 * cursor. Each buffer is filled by the ordinary mapper, then passed to the structure's dataset
 * rows updater, then to the critical overrider, and then inserted. Both mappers are optional.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Geodatabase;
using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.Network.Construction
{
    public class PredefinedNetworkItemParameterSet<TParameters>
    {
        public IEnumerable<TParameters> Parameters { get; set; }
        public Action<IRowBuffer, IFogElement, TParameters> OrdinaryParametersMapper { get; set; }
        public Action<IRowBuffer, IFogElement, TParameters> CriticalParametersOverrider { get; set; }
    }
    public class FogPredefinedNetworkItemConstructor<TParameters>
    {
        public FogPredefinedNetworkItemConstructor(string elementName)
        {
            // Only the name is stored. The element is looked up in Structure when CreateNew runs,
            // so Structure must be set by then.
            ElementName = elementName;
        }

        public string ElementName { get; private set; }
        public IFogStructure Structure { get; set; }

        public void CreateNew(PredefinedNetworkItemParameterSet<TParameters> parameterSet)
        {
            IFogElement element = Structure[ElementName];
            
            using(var insertCursor = FOGCursor.MakeInsertCursor(element.ESRIFeatureClass))
            {
                foreach (var parameter in parameterSet.Parameters)
                {
                    IFeatureBuffer buffer = GdbUtils.CreateFeatureBuffer(element.ESRIFeatureClass);
                    if (parameterSet.OrdinaryParametersMapper != null)
                    {
                        parameterSet.OrdinaryParametersMapper(buffer, element, parameter);
                    }
                    // Runs after the ordinary mapper and before the overrider, so the critical
                    // values are written last and the updater cannot overwrite them.
                    Structure.ObjectGroupFactory.DatasetRowsUpdater.OnCreatingFeature(buffer, element.ESRIFeatureClass);
                    if (parameterSet.CriticalParametersOverrider != null)
                    {
                        parameterSet.CriticalParametersOverrider(buffer, element, parameter);
                    }
                    int insertedOid = insertCursor.InsertFeature(buffer);
                    // Each inserted object id is passed to the element's object group right after
                    // insertion.
                    element.FogObjectGroup.DisposeObject(insertedOid);   
                }
            }
        }
    }
}
