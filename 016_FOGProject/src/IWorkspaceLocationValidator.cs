/*
 * Declares a yes-or-no check of an MXD file name against the path given as myPCPath.
 */
namespace FOG.Project {

    public interface IWorkspaceLocationValidator {

        bool IsMxdInWorkspace( string mxdFileName, string myPCPath );
    }
}
