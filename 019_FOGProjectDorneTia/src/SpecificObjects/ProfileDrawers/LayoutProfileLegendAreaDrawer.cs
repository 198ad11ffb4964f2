using System;
using System.Drawing;
using FOG.GraphControls;
using FOG.GraphControls.Drawers;
using FOG.Interfaces;
using FOG.Interfaces.Settings;

namespace FOG.Project.DorneTia.SpecificObjects.ProfileDrawers
{
  /// <summary>
  /// Отрисовщик области легенды профиля (легенда колодцев и подключенных к ним труб)
  /// </summary>
  internal class LayoutProfileLegendAreaDrawer : BaseProfileLegendAreaDrawer
  {
    #region Overrides of BaseProfileLegendAreaDrawer

    /// <summary>
    /// Получает высоту в юнитах, необходимую для отображения заголовка
    /// </summary>
    /// <returns>Требуемая высота заголовка, измеренная в юнитах (<see cref="IUnitsConvertible.Units"/>)</returns>
    public override int GetRequiredHeight(ISimpleDrawer simpleDrawer)
    {
      // Without settings the legend takes no height at all.
      if(Settings != null)
      {
        int drawTextHeight = GetTextHeight(simpleDrawer);

        // Two text lines for the legend plus two more; when text drawing is off the text height is
        // 0, so the total is 0 as well.
        int result = 2 * drawTextHeight;

        result += 2 * drawTextHeight;

        return result;
      }

      return 0;
    }

    private int GetTextHeight(ISimpleDrawer simpleDrawer)
    {
      int drawTextHeight = 0;
      if(Settings != null && Settings.IsDrawText.Value)
      {
        IFOGTextSetting legendTextSetting = GetLegendTextSetting();
        drawTextHeight = simpleDrawer.GetStringSize(GetMaxTitle(), legendTextSetting).Height;
      }

      return drawTextHeight;
    }

    private IFOGTextSetting GetLegendTextSetting()
    {
      // A fresh setting is built on each call so that forcing the rotation to 0 never changes the
      // shared legend text style.
      IFOGTextSetting legendTextSetting = m_graphicsSettingFactory.CreateTextSetting( "" );
      legendTextSetting.Color.Color = Settings.Text.Color.Color;
      legendTextSetting.Color.DefaultColor = Settings.Text.Color.DefaultColor;
      legendTextSetting.Font.DefaultFont = Settings.Text.Font.DefaultFont;
      legendTextSetting.Font.Font = Settings.Text.Font.Font;
      legendTextSetting.RotateAngle.Value = 0;

      return legendTextSetting;
    }

    /// <summary>
    /// Отрисовка легенды труб профиля (овалы трубы и их Id)
    /// </summary>
    /// <param name="simpleDrawer">Отрисовщик примитивов</param>
    protected override void DrawPipeLegend(ISimpleDrawer simpleDrawer)
    {
      // ONLY MANHOLES NOW
    }

    /// <summary>
    /// Отрисовка легенды для пересекающихся труб (овалы с их Id)
    /// </summary>
    /// <param name="simpleDrawer">Отрисовщик примитивов</param>
    protected override void DrawCrossingPipesLegend(ISimpleDrawer simpleDrawer)
    {
      // ONLY MANHOLES NOW
    }

    #endregion

    #region Overrides of BaseProfileLegendAreaDrawer

    /// <summary>
    /// Отрисовка легенды колодцев (окружности и линии труб, подключенных к колодцам; для труб,
    /// используемых в профиле, применяется стиль выделенной линии, а для остальных — подписываются их Id)
    /// </summary>
    /// <param name="simpleDrawer">Отрисовщик примитивов</param>
    protected override void DrawManholesLegend(ISimpleDrawer simpleDrawer)
    {
      // The manhole circles sit on the vertical middle of the area, with a radius of a quarter of
      // its height, so each circle spans half the area height.
      int legendCirclePositionY 
        = AreaBoundary.Top + AreaBoundary.Height / 2;
      int legendCircleRadius = AreaBoundary.Height / 4;

      if (ContentPresentationSettings.Manhole.IsDrawLegend.Value)
      {
        IFOGLineSetting mainLineSetting = ContentPresentationSettings.Pipe.LegendLine;
        IFOGLineSetting profilePipeLineSetting = ContentPresentationSettings.Pipe.SelectedLegendLine;
        IFOGTextSetting textLegendSetting = GetLegendTextSetting();

        for (int i = 0; i < ProfileDataset.Manholes.Count; i++)
        {
          var manhole = ProfileDataset.Manholes[i];
          // Pipes are indexed between manholes: pipe i runs from manhole i to manhole i+1, so the
          // first manhole has no preceding pipe and the last has no following one.
          IPipeObject pipeBefore = i > 0 ? ProfileDataset.Pipes[i - 1] : null;
          IPipeObject pipeAfter = i < ProfileDataset.Manholes.Count - 1 ? ProfileDataset.Pipes[i] : null;

          var manholeContext = new ManholeLegendDrawingContext()
          {
            ManholeCirclePoint 
              = new Point(
                MainViewPort.ConvertToDeviceX(manhole.FixUpX),
                legendCirclePositionY),
            ManholeCircleRadius 
              = legendCircleRadius,
            LineSetting 
              = mainLineSetting,
            TextSetting = textLegendSetting
          };

          // Отрисовка окружности-легенды 
          simpleDrawer.DrawCircle(manholeContext.ManholeCirclePoint,
            manholeContext.ManholeCircleRadius, mainLineSetting);

          // В любом случае сначала нужно нарисовать все лишние трубы
          // т.к. они должны быть отрисованы под общим профилем
          foreach (IPipeInManholeObject pipeInManhole in manhole.PipesInManhole)
          {
            // When a manhole has exactly one connected pipe, its Id is placed at the top of the
            // circle instead of along the pipe direction.
            DrawCrossingPipeInManhole(simpleDrawer, manholeContext, pipeInManhole, 
              manhole.PipesInManhole.Count == 1);
          }
				  
          // После чего меняем стиль на стиль профильных труб
          // И рисуем легенду сначала для предыдущей
          manholeContext.LineSetting = profilePipeLineSetting;

          // The incoming profile pipe is drawn at its end angle and the outgoing one at its start
          // angle, both over the crossing pipes already drawn.
          if (pipeBefore != null)
          {
            DrawProfilePipeInManhole(simpleDrawer, manholeContext,
              pipeBefore.ToGeometryAngle);
          }
				  
				  // И наконец — для той, которая следом
          if (pipeAfter != null)
          {
            DrawProfilePipeInManhole(simpleDrawer, manholeContext,
              pipeAfter.FromGeometryAngle);
          }
        }
      }
    }

    private static void DrawProfilePipeInManhole(ISimpleDrawer simpleDrawer, 
      ManholeLegendDrawingContext manholeContext, double angle)
    {
      DrawPipeLineInManhole(simpleDrawer, manholeContext, angle);
    }

    private static void DrawCrossingPipeInManhole(ISimpleDrawer simpleDrawer, 
      ManholeLegendDrawingContext manholeContext,
      IPipeInManholeObject pipeInManhole, bool useConvinientPlace)
    {
      DrawPipeLineInManhole(simpleDrawer, manholeContext, pipeInManhole.PipeAngle);

      DrawPipeIdByManhole(simpleDrawer, manholeContext, pipeInManhole, useConvinientPlace);
    }

    private static void DrawPipeLineInManhole(ISimpleDrawer simpleDrawer, 
      ManholeLegendDrawingContext manholeContext, double angle)
    {
      IFOGLineSetting lineSetting = manholeContext.LineSetting;
      Point pointOnCircle = GetPointOnCircleForAngle(manholeContext, angle);

      // Линия исходящей трубы
      simpleDrawer.DrawLine(manholeContext.ManholeCirclePoint,
        pointOnCircle, lineSetting);
    }

    private static void DrawPipeIdByManhole(ISimpleDrawer simpleDrawer, 
      ManholeLegendDrawingContext manholeContext,
      IPipeInManholeObject pipeInManhole, bool useConvinientPlace)
    {
      IFOGTextSetting textLegendSetting = manholeContext.TextSetting;
      // An angle of PI/2 gives the topmost point of the circle, because GetPointOnCircleForAngle
      // inverts Y.
      double pipeAngle = useConvinientPlace ? Math.PI / 2 : pipeInManhole.PipeAngle;
      Point pointOnCircle = GetPointOnCircleForAngle(manholeContext, pipeAngle);
      ITextBinding textBinding = CalculateStringAlignmentToPointOnCircle(manholeContext, pointOnCircle);
      
      // Выводим текст (Id трубы, исходящей из данного колодца)
      // с выравниванием, определенным для каждого конкретного случая
      simpleDrawer.DrawString(textBinding, pipeInManhole.PipeId, 
        textLegendSetting);
    }

    private static ITextBinding CalculateStringAlignmentToPointOnCircle(
      ManholeLegendDrawingContext manholeContext, Point pointOnCircle)
    {
      var verticalStringAlignment = StringAlignment.Center;
      var horizontalStringAlignment = StringAlignment.Center;

      Point circleCenter = manholeContext.ManholeCirclePoint;
      int circleRadius = manholeContext.ManholeCircleRadius;
      
      // Если точка лежит на вертикали от центра, то
      // текст нужно вывести либо над центральной точкой окружности, либо под ней;
      // т.к. эта точка лежит на вертикальной прямой, проходящей через окружность
      // (но вверху или внизу)
      if (Math.Abs(pointOnCircle.X - circleCenter.X)
        < circleRadius / 10)
      {
        // Text above the centre is aligned at its far edge so it grows upward, and text below is
        // aligned at its near edge so it grows downward.
        verticalStringAlignment = pointOnCircle.Y < circleCenter.Y
          ? StringAlignment.Far : StringAlignment.Near;
      }
      // Иначе выравниваем текст по горизонтали: для точки на левой половине
      // окружности — по правому краю, для точки на правой половине — по левому
      else
      {
        horizontalStringAlignment = pointOnCircle.X < circleCenter.X
            ? StringAlignment.Far : StringAlignment.Near;
      }
      return new TextBinding(pointOnCircle, verticalStringAlignment, horizontalStringAlignment);
    }

    private static Point GetPointOnCircleForAngle(
      ManholeLegendDrawingContext manholeContext, double angle)
    {
      Point circleCenter = manholeContext.ManholeCirclePoint;
      int circleRadius = manholeContext.ManholeCircleRadius;

      // Y минус потому, что ось Y устройства вывода направлена вниз
      var pointOnCircle = new Point(
        (int)(circleCenter.X + circleRadius * Math.Cos(angle)),
        (int)(circleCenter.Y - circleRadius * Math.Sin(angle)));
      return pointOnCircle;
    }
    #endregion

    #region Nested type: ManholeLegendDrawingContext

    private class ManholeLegendDrawingContext
    {
      public int ManholeCircleRadius
      {
        get;
        set;
      }

      public Point ManholeCirclePoint
      {
        get;
        set;
      }

      public IFOGLineSetting LineSetting
      {
        get;
        set;
      }

      public IFOGTextSetting TextSetting
      {
        get;
        set;
      }
    }

    #endregion
  }
}
