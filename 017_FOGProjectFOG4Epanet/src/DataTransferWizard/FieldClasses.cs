using System;

namespace FOG.Project.FOG4Epanet.DataTransferWizard
{
    /// <summary>
    /// What a source dataset of an import rule holds, as the import wizard's content kinds
    /// (<see cref="FOG.Project.ImportContentType"/>) it is chosen from: attributes come from tables,
    /// geometry from point layers, and relationships (links given by their end node ids) from tables.
    /// </summary>
    [Flags]
    internal enum FieldClasses : short
    {
        Attribute = ImportContentType.Table,
        Geometry = ImportContentType.Points,
        Relationship = ImportContentType.Table
    }
}
