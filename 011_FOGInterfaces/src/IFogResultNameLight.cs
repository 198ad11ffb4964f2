/*
 * Flat record of an imported result: GUID, import date, current flag, name, file, program, system,
 * version and remarks. Only OID is read-only.
 */
using System;

namespace FOG.Interfaces
{
    public interface IFogResultNameLight
    {
        string GUID { get; set; }
        DateTime ImportDate { get; set; }
        bool IsCurrent { get; set; }
        string Name { get; set; }
        int OID { get; }
        string ProgName { get; set; }
        string Remark1 { get; set; }
        string Remark2 { get; set; }
        string ResultFile { get; set; }
        string SystemName { get; set; }
        string Version { get; set; }
    }
}
