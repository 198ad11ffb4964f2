/*
 * Info categories stored as short values and numbered 1 to 4.
 */
using System;

namespace FOG.Project.SpecificObjects.Info
{
    internal enum fogInfoCategories : short
    {
        Info     = 1,
        Question = 2,
        Research = 3,
        Action   = 4
    }
}
