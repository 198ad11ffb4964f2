/*
 * Lets pipes that carry structures be drawn as their own structure shapes in the profile drawing
 * area, in place of ordinary pipe geometry. ConstructDrawingPipe chooses the drawing object from
 * the type of the pipe's first structure, and each kind gets its own presentation setting. The
 * fill and curve-line overrides defer to the base only when the pipe has no structures, so a
 * structure pipe gets neither a pipe fill nor a result curve segment. The class is abstract, so
 * concrete subclasses supply everything else.
 */
using System;
using FOG.GraphControls;
using FOG.GraphControls.Drawers;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.Project.DorneTia.SpecificObjects.ProfileDrawers
{
  public abstract class HeCoreProfileDrawAreaDrawer : BaseProfileDrawAreaDrawer
  {
    protected override void FillPipeItself(ISimpleDrawer simpleDrawer, DrawingPipe drawingPipe,
      ResultCurveSegment curveSegment, IFOGAreaSetting fillAreaSetting)
    {
      // Any structure at all suppresses the fill, whether or not ConstructDrawingPipe recognised
      // its type.
      if (drawingPipe.Pipe.Structures.Count == 0)
      {
        base.FillPipeItself(simpleDrawer, drawingPipe, curveSegment, fillAreaSetting);
      }
    }

    protected override DrawingPipe ConstructDrawingPipe(ISimpleDrawer simpleDrawer, IPipeObject pipeObject)
    {
      if (pipeObject.Structures.Count == 0)
        return base.ConstructDrawingPipe(simpleDrawer, pipeObject);

      // Only the first entry of Structures decides the shape; any later structures on the same
      // pipe do not affect which object is built.
      if (pipeObject.Structures[0].Type == StructureConstants.Pumps.ELEMENT_NAME)
      {
        return new DrawingPump(simpleDrawer, pipeObject, MainViewPort)
          {PipeDrawingSettings = ContentPresentationSettings.Structures.PumpSetting};
      }

      if (pipeObject.Structures[0].Type == HeStructureConstants.Weirs.ELEMENT_NAME)
      {
        return new DrawingWeir(simpleDrawer, pipeObject, MainViewPort)
          {PipeDrawingSettings = ContentPresentationSettings.Structures.WeirSetting};
      }

      if (pipeObject.Structures[0].Type == HeStructureConstants.Orifices.ELEMENT_NAME)
      {
        return new DrawingOrifice(simpleDrawer, pipeObject, MainViewPort)
          { PipeDrawingSettings = ContentPresentationSettings.Structures.RegulationSetting };
      }

      // An unrecognised structure type gets a plain pipe drawing, but because Structures is not
      // empty it still gets no fill and no curve line.
      return base.ConstructDrawingPipe(simpleDrawer, pipeObject);
    }

    protected override void DrawCurveLineForPipe(ISimpleDrawer simpleDrawer, DrawingPipe drawingPipe,
      IManholeObject fromManhole, IManholeObject toManhole, ResultCurveSegment curveSegment,
      ResultCurveDrawingSettings curveDrawingSettings, IViewPortDeviceConverter curveViewPortConverter)
    {
      // As with the fill, any structure on the pipe means no result curve line is drawn over it.
      if (drawingPipe.Pipe.Structures.Count == 0)
      {
        base.DrawCurveLineForPipe(simpleDrawer, drawingPipe, fromManhole, toManhole,
          curveSegment, curveDrawingSettings, curveViewPortConverter);
      }
    }
  }
}
