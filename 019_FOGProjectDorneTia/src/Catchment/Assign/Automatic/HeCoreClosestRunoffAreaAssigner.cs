/*
 * Declares an assigner type with only an empty constructor.
 */
namespace FOG.Project.DorneTia.Catchment.Assign.Automatic {
    public class HeCoreClosestRunoffAreaAssigner {
        public HeCoreClosestRunoffAreaAssigner() {
        }
    }
}
