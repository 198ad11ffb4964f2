/*
 * Obsolete editing session that exposes connection rows, with Load and SaveChanges.
 */
using System;

namespace FOG.Interfaces
{
    [Obsolete("USE DISTANCE MATRIX")]
    public interface IFogConnectionRowEditingSession
    {
        IFogConnectionTableRowCollection Connections { get; }

        void Load();

        void SaveChanges();
    }
}
