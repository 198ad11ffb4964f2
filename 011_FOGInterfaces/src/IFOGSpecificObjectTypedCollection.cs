/*
 * Declares a generic collection of items of type T, keyed by an integer OID with a separate string
 * ID and filterable by a short type code. Pending additions, updates and deletions show through
 * flags. The collection is filled and persisted through Load and Save, raises Changed, and exposes
 * an ArcGIS dockable editor window with modeless and modal editor objects.
 */
using System.Collections.Generic;
using ESRI.ArcGIS.Framework;

namespace FOG.Interfaces
{
    public interface IFOGSpecificObjectTypedCollection<T>
    {
        bool IsAdd { get; }
        bool IsUpdate { get; }
        bool IsDelete { get; }
        bool IsExistChanges { get; }
        int Count { get; }

        IEnumerable<T> GetItems();
        IEnumerable<T> GetItems(short type);

        IDictionary<int, string> GetListNames();
        IEnumerable<string> GetExistingIds();
        IDictionary<int, string> GetNamesForType(short type);

        IFOGSpecificObjectType TypeObject { get; }

        bool IsExistOID(int oid);
        bool IsExistID(string id);
        bool IsExistAnotherID(int oid, string id);
        int FindOidById(string id);

        int Add();
        int Add(T obj);
        int Add(short type);
        T Get(int oid);
        bool Delete(int oid);

        bool Load();
        bool Save();

        event SpecificObjectChanged Changed;

        IDockableWindow EditorDockableWindow { get; }

        IFogSpecificDatasetEditor Editor { get; }

        IFogSpecificDatasetEditor ModalEditor { get; }
    }
}
