/*
 * Lists the ways catchments are assigned, and Parabolas is an alias with Thiessen's value.
 */
namespace FOG.Project.Catchment {
    public enum CatchmentAssigningMethod {
        Natural,
        Nearest,
        Thiessen,
        Parabolas = Thiessen,
    }
}
