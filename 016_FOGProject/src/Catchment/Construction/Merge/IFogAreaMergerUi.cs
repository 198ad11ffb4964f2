/*
 * Declares the user interface side of an area merge: picking the main component from the
 * candidates, selecting the merged feature and showing the user a warning message.
 */
using ESRI.ArcGIS.Geometry;
using FOG.Interfaces;
using System.Collections.Generic;

namespace FOG.Project.Catchment.Construction.Merge
{
    public interface IFogAreaMergerUi
    {
        FogAreaMergeComponentItem SelectMainMergeComponent( IEnumerable<FogAreaMergeComponentItem> mergeComponents );

        void SelectMergedFeature( FogAreaMergeTaskDefinition mergeDefinition );

        void WarnUser( string message );
    }
}
