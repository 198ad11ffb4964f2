/*
 * Extends a local field value source with mirror links, and each link names a property and its
 * group.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project {

    public interface ISharedPropertyValueSource : ILocalFieldValueSource {

        IList<IExternalPropertyLink> MirrorLinks { get; }

    }

    public interface IExternalPropertyLink {
        string PropertyName { get; }
        string GroupName { get; }
    }
}
