/*
 * Suggests, for each topology error, the editable neighbour with the largest cached area as the
 * feature to absorb it. It advances the progress bar once per error and measures the error in the
 * calculation spatial reference. It attaches at most one FogTopologyErrorFixingInfo per error, and
 * CreateErrorCorrector supplies the matching corrector.
 */
using System;
using System.Linq;
using FOG.Common.Properties;
using FOG.Interfaces;

namespace FOG.Project.Topology.Fixing
{
    public class FogTopologyErrorCorrectionByGreatestAreaStrategy : FogTopologyErrorCorrectionStrategy
    {
        public FogTopologyErrorCorrectionByGreatestAreaStrategy ()
            : base ()
        {
            Name = Resources.TOPOLOGY_ERROR_FIXING_BIGGEST_NEIGHBOUR_AREA;
        }

        public override void AddErrorFixingSuggestions ( IFogTopologyErrors errors, IFogProgressBar progressBar )
        {
            progressBar.Initialize ( null, errors.Count () );

            foreach ( var error in errors ) {
                progressBar.Step ();

                FogTopologyErrorFixingInfo fixingInfo = null;
                double errorArea = GetShapeAreaInCalculationUnits ( error.Shape, this.CalculationSpatialReference );
                // Starting at double.MinValue means the first editable OID always wins, even with
                // no cached area, which counts as 0.0. Later OIDs replace it only when strictly
                // larger, so ties keep the first.
                double maxArea = double.MinValue;

                foreach ( var group in error.OidsGroupedByTopologyClass ) {
                    var topologyClass = group.Key;

                    if ( !topologyClass.IsEditable ) {
                        continue;
                    }

                    foreach ( var oid in group ) {
                        double recipientArea = InvolvedFogAreasCacheForTopology.GetArea ( topologyClass, oid ) ?? 0.0;

                        if ( recipientArea > maxArea ) {
                            maxArea = recipientArea;

                            if ( fixingInfo == null ) {
                                fixingInfo = new FogTopologyErrorFixingInfo {
                                    FixingStrategy = this
                                };
                            }

                            fixingInfo.OID = oid;
                            // Example: an error of 5 square units next to areas of 20 and 50 ends
                            // with the OID of the 50 area and a ratio of 5 / 50 = 0.1.
                            fixingInfo.AreaRelativeToGreatestRecipient = errorArea / recipientArea;
                            fixingInfo.TopologyFeatureClass = topologyClass;
                        }
                    }
                }

                if ( fixingInfo != null ) {
                    error.AddErrorFixingSuggestion ( fixingInfo );
                }
            }
        }

        public override IFogTopologyErrorCorrector CreateErrorCorrector ()
        {
            return new FogTopologyErrorCorrectorByGreatestArea ();
        }
    }
}
