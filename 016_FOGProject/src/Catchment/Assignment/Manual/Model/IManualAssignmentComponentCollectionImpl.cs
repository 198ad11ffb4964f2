/*
 * Gives indexed access to manual assignment components, with a count and removal by position.
 */
using FOG.Interfaces;

namespace FOG.Project.Catchment.Assignment.Manual.Model {

    internal interface IManualAssignmentComponentCollectionImpl {

        int Count { get; }

        IManualAssignmentComponent this[ int index ] { get; }

        void RemoveAt( int index );

    }
}
