/*
 * Lists the mapping targets, numbered from 1, and Auxiliary is an alias of Auxiliaries (3).
 */
namespace FOG.Project.DataTransfer {

    public enum MappingTarget {
        Network = 1,
        Area = 2,
        Auxiliaries = 3,
        Auxiliary = Auxiliaries
    }
}
