/*
 * Exposes one non-generic list through a read-only property.
 */
using System.Collections;

namespace FOG.Project {

    public interface IDefaultList {

        IList List { get; }
    }
}
