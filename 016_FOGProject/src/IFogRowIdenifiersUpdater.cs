/*
 * An internal contract that gives a row a new integer object id.
 */
namespace FOG.Project {

    internal interface IFogRowIdenifiersUpdater {

        void SetNewOid( int oid );
    }
}
