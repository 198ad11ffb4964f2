/*
 * Holds an imported result's identifier, import date, file path and whether to make it current.
 */
using System;

namespace FOG.Project.Results
{
    public class FogExternalResultName : FOG.Interfaces.IFogExternalResultName
    {
        public string GUID { get; set; }
        public DateTime ImportDate { get; set; }
        public bool MakeCurrent { get; set; }
        public string FilePath { get; set; }
    }
}
