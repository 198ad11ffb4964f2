// Plain stand-in for the ArcMap host: what the host reads of an item on a command bar, a command or a sub-menu.
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;

namespace ArcMap
{
    /// <summary>An item of a command bar as the host keeps it: its id, name and whether a group starts before it.</summary>
    public interface IHostCommandItem : ICommandItem
    {
        UID ID { get; }

        string Name { get; }

        bool Group { get; set; }

        /// <summary>The bar the item sits on.</summary>
        CommandBar Bar { get; set; }
    }
}
