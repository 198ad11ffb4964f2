// Plain stand-in for the ArcMap host: the item definition (IItemDef) a BaseToolbar/BaseMenu fills in
// when the host asks it for its items.
using ESRI.ArcGIS.SystemUI;

namespace ArcMap
{
    /// <summary>One item of a toolbar or menu: the command's id (ProgID or "{guid}"), sub-type and group start.</summary>
    public class ItemDef : IItemDef
    {
        public string ID { get; set; }

        public int SubType { get; set; }

        public bool Group { get; set; }
    }
}
