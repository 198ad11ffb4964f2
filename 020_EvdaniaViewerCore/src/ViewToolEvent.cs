/*
 * Delegate for view tool events, passing the GoDiagram tool as sender.
 */
using Northwoods.Go;
using System;
using Evdania.Viewer.Core;

namespace Evdania.Viewer.Core
{
    public delegate void ViewToolEvent(IGoTool sender, EventArgs e);
  
}
