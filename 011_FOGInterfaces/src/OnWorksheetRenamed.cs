/*
 * Handler signature that receives a worksheet's old and new names.
 */
using System;

namespace FOG.Interfaces
{
    public delegate void OnWorksheetRenamed(String oldName, String newName);
}
