/*
 * Declares a type catalogue for specific objects: a current ID and Name, per-type arrays of names,
 * units and read-only flags alongside a count, a name list, type infos and an Update call.
 */
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface IFOGSpecificObjectType
    {
        short Default { get; }
        short ID { get; set; }
        string Name { get; set; }
        tsEditingType TypeOfEditing { get; }

        int Count4Type { get; }
        string[] Names4Type { get; }
        string[] Units4Type { get; }
        bool[] ReadOnly4Type { get; }

        string[] GetNameList();
        IEnumerable<ISpecificObjectTypeInfo> GetTypesInfo(bool editableOnly);

        bool IsViewerOnly { get; }

        void Update();
    }
}
