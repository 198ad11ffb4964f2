/*
 * Declares an empty interface; implementing it requires no members.
 */
using System;
using System.Collections.Generic;

namespace Evdania.Viewer.Core
{
    public interface IViewModus
    {
    }
}
