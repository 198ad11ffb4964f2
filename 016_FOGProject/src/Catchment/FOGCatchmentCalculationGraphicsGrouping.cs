/*
 * Lists three grouping levels for catchment calculation graphics: none, layer and full.
 */
namespace FOG.Project.Catchment
{
    public enum FogCatchmentCalculationGraphicsGrouping
    {
        None,
        Layer,
        Full,
    }
}
