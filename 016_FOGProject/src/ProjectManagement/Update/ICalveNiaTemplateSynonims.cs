/*
 * Declares how a synonym is registered for a usual spatial reference name.
 */
namespace FOG.Project.ProjectManagement.Update {

    public interface ICalveNiaTemplateSynonims {

        void AddSpatialReferenceSynonim( string usualName, string synonim );
    }
}
