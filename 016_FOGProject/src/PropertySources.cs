/*
 * Immutable descriptors, each implementing an interface from FOG.Interfaces, that record where a
 * property value comes from. A source can be nothing, a local field, an external group and
 * property pair, a local field plus such a pair, or a local field mirrored to a list of external
 * links. Subclasses of LocalFieldValueSource add their extra data on top of the inherited field
 * name.
 */
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project {
    public class ExternalPropertyLink : IExternalPropertyLink {

        public ExternalPropertyLink(string groupName, string propertyName) {
            this.PropertyName = propertyName;
            this.GroupName = groupName;
        }

        public string PropertyName { get; private set; }
        public string GroupName { get; private set; }

    }

    /// <summary>
    /// This class has no members; its type alone marks a property as having no value source.
    /// </summary>
    public class NoValueSource : INoValueSource {

    }

    public class LocalFieldValueSource : ILocalFieldValueSource {

        public LocalFieldValueSource(string fieldName) {
            this.FieldName = fieldName;
        }

        public string FieldName { get; private set; }
    }

    public class SecondaryKeyPropertyValueSource : LocalFieldValueSource, ISecondaryKeyPropertyValueSource {
        public SecondaryKeyPropertyValueSource(string localFieldName, string groupName, string propertyName) : base(localFieldName) {
            this.GroupName = groupName;
            this.PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }
        public string GroupName { get; private set; }

    }

    /// <summary>
    /// This class is both a LocalFieldValueSource and an IExternalPropertyValueSource, so a type
    /// test for either one matches it. Code that branches on these types has to test in a
    /// deliberate order.
    /// </summary>
    public class InternalCopyPropertyValueSource : LocalFieldValueSource, IExternalPropertyValueSource {

        public InternalCopyPropertyValueSource(string localFieldName, string groupName, string propertyName) : base(localFieldName) {
            this.GroupName = groupName;
            this.PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }
        public string GroupName { get; private set; }

    }

    public class ExternalPropertyValueSource : IExternalPropertyValueSource {

        public ExternalPropertyValueSource(string groupName, string propertyName) {
            this.GroupName = groupName;
            this.PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }
        public string GroupName { get; private set; }

    }

    public class MultimirrorPropertyValueSource : LocalFieldValueSource, ISharedPropertyValueSource {

        public MultimirrorPropertyValueSource(string localFieldName, params IExternalPropertyLink[] externalLinks) : base(localFieldName) {
            // The params array is copied into a new list, so later changes to the caller's array
            // do not reach MirrorLinks. Passing no links gives an empty list, and an explicit null
            // array makes the List constructor throw ArgumentNullException.
            this.MirrorLinks = new List<IExternalPropertyLink>(externalLinks);
        }

        /// <summary>
        /// Only the reference is read-only from outside; callers can still add to or remove from
        /// the list through IList.
        /// </summary>
        public IList<IExternalPropertyLink> MirrorLinks { get; private set; }

    }

}
