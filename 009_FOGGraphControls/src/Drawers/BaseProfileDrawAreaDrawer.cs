/*
 * Draws the main profile chart of a pipe network: the ground line, areas without surveyed data,
 * manholes, pipes, crossing pipes, simulation result curves and a reference height line.
 * Initialize must run first, because the parent area it stores supplies the settings, the
 * front-area flag and the per-unit viewports that every drawing step uses. DrawDirect runs the
 * steps in a fixed order and builds one DrawingPipe per dataset pipe, and both the pipe drawing
 * and every result curve then share that array. Result curves are cut into segments in profile
 * coordinates. DrawCurveLineForPipe maps each segment to device points, skips it when it lies
 * outside the visible bounds, and can fill the pipe and its end manholes beneath it.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using static FOG.GraphControls.DrawGp;

#endregion

namespace FOG.GraphControls.Drawers
{
    /// <summary>
    /// Adds profile-specific drawing to BaseProfileAreaDrawer. Subclasses can override the
    /// protected virtual methods to change how pipes, manholes, curve segments and fills are drawn,
    /// while DrawDirect keeps the drawing order.
    /// </summary>
    public class BaseProfileDrawAreaDrawer : BaseProfileAreaDrawer, IProfileDrawAreaDrawer
    {
        #region IProfileDrawAreaDrawer Members

        /// <summary>
        /// Set only by Initialize. The private properties below dereference it, so drawing before
        /// Initialize has run throws a NullReferenceException.
        /// </summary>
        protected IProfileDrawArea m_parentArea;
        /// <summary>
        /// Builds the fill setting under filling curves and the text setting for string results.
        /// </summary>
        protected IGraphicSettingsFactory m_graphicsSettingFactory;
        /// <summary>
        /// 初始化环境准备
        /// </summary>
        /// <param name="parentArea"></param>
        /// <param name="graphicsSettingFactory"></param>
        public void Initialize(IProfileDrawArea parentArea, IGraphicSettingsFactory graphicsSettingFactory)
        {
            // The base initialization runs first with the same area, and this class then keeps its
            // own typed reference to it.
            Initialize(parentArea);
            this.m_parentArea = parentArea;
            this.m_graphicsSettingFactory = graphicsSettingFactory;
        }

        /// <summary>
        /// 是否为前景绘图区
        /// </summary>        
        private Boolean IsFrontArea
        {
            // Gates most drawing. The ground line, no-data shading, crossing pipes, result curves
            // and changed-manhole overlays appear only on the front area.
            get { return m_parentArea.IsFrontArea; }
        }
        /// <summary>
        /// 绘图区的绘图设置
        /// </summary>
        private IProfileDrawAreaSetting Settings
        {
            get { return m_parentArea.Settings; }
        }
        /// <summary>
        /// 根据单位获取对应的视口
        /// </summary>
        /// <param name="unit"></param>
        /// <returns></returns>
        private IViewPort2D GetViewPortForUnit(String unit)
        {

            // Each result element names a unit. Curves of different units are mapped through the
            // viewport the parent area keeps for that unit, so each can have its own Y scale.
            return m_parentArea.GetViewPortForUnit(unit);
        }
        /// <summary>
        /// X坐标除以缩放比转化为设备坐标
        /// </summary>
        /// <param name="pointX"></param>
        /// <returns></returns>
        private int ConvertToDeviceX(double pointX)
        {
            // These four helpers always use MainViewPort, which suits the network geometry. Result
            // curves use ConvertToDevice with their unit's converter instead.
            return MainViewPort.ConvertToDeviceX(pointX);
        }
        /// <summary>
        /// Y坐标除以缩放比转化为设备坐标
        /// </summary>
        /// <param name="pointY"></param>
        /// <returns></returns>
        private int ConvertToDeviceY(double pointY)
        {
            return MainViewPort.ConvertToDeviceY(pointY);
        }
        /// <summary>
        /// X坐标间隔距离大小转化为设备大小要求
        /// </summary>
        /// <param name="intervalX"></param>
        /// <returns></returns>
        private int ConvertToDeviceIntervalX(double intervalX)
        {
            return MainViewPort.ConvertToDeviceIntervalX(intervalX);
        }
        /// <summary>
        /// y坐标间隔距离大小转化为设备大小要求
        /// </summary>
        /// <param name="intervalY"></param>
        /// <returns></returns>
        private int ConvertToDeviceIntervalY(double intervalY)
        {
            return MainViewPort.ConvertToDeviceIntervalY(intervalY);
        }
        /// <summary>
        /// 将坐标点按指定视口转化为设备坐标点
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="viewPortConverter"></param>
        /// <returns></returns>
        private static System.Drawing.Point ConvertToDevice(double x, double y, IViewPortDeviceConverter viewPortConverter)
        {
            // Maps one profile point with the given converter, so result curves can use their
            // unit's viewport rather than MainViewPort.
            return new System.Drawing.Point(viewPortConverter.ConvertToDeviceX(x), viewPortConverter.ConvertToDeviceY(y));
        }
        /// <summary>
        /// 开始图表区域的绘图
        /// </summary>
        /// <param name="simpleDrawer"></param>
        public override void DrawDirect(ISimpleDrawer simpleDrawer)
        {
            // Extent of the network elements only. DrawNoValueArea compares the viewport against
            // it to shade what lies outside the data.
            IDomain2D networkDomain = this.ProfileDataset.GetNetworkElementsOnlyExtent();
            // Each step below is drawn after the ones above it. Ground and no-data shading come
            // first, pipes follow manholes, result curves follow the network, and the reference
            // line comes last. CollectPipesToDraw runs before any pipe is drawn because DrawPipes
            // and DrawResultElements share its array.
            IViewPort2D viewPort = MainViewPort;
            /*绘制地面线*/
            this.DrawGroundLevel(simpleDrawer);
            /*绘制无数据区域*/
            this.DrawNoValueArea(simpleDrawer, networkDomain, viewPort);
            /*先做管段数组信息的收集，方便后面检查管段类型*/
            DrawingPipe[] drawingPipes = this.CollectPipesToDraw(simpleDrawer);
            /*绘制检查井*/
            this.DrawManholes(simpleDrawer);
            /*绘制管段*/
            this.DrawPipes(simpleDrawer, drawingPipes);
            /*绘制交叉管段剖面图*/
            this.DrawCrossingPipes(simpleDrawer);
            /*绘制计算结果图*/
            this.DrawResultElements(simpleDrawer, drawingPipes);
            /*绘制参考线*/
            this.DrawReferenceHeight(simpleDrawer);
        }

        /// <summary>
        /// 绘制参考高度线
        /// </summary>
        /// <param name="simpleDrawer"></param>
        private void DrawReferenceHeight(ISimpleDrawer simpleDrawer)
        {
            // Draws only when the dataset asks for it. The line spans the full device port width
            // at the reference height mapped through MainViewPort, whatever unit the result curves
            // use.
            if (ProfileDataset.ShowReferenceHeight)
            {
                Point referenceLineStart, referenceLineEnd;
                //绘制水平线
                System.Drawing.Rectangle deviePort = this.MainViewPort.DevicePort;
                referenceLineStart = new System.Drawing.Point(deviePort.Left, MainViewPort.ConvertToDeviceY(this.ProfileDataset.ReferenceHeight));
                referenceLineEnd = new System.Drawing.Point(MainViewPort.DevicePort.Right, MainViewPort.ConvertToDeviceY(this.ProfileDataset.ReferenceHeight));
                simpleDrawer.DrawLine(referenceLineStart, referenceLineEnd, this.ContentPresentationSettings.ReferenceHeightLine);
            }
        }
        
        /// <summary>
        /// 绘制计算结果图
        /// </summary>
        /// <param name="simpleDrawer"></param>
        /// <param name="drawingPipes"></param>
        private void DrawResultElements(ISimpleDrawer simpleDrawer, DrawingPipe[] drawingPipes)
        {
            ISimulationResultElementSet resultElementSet = ProfileDataset.ResultElementSet;
            // Result curves appear only on the front area, and an empty set skips the loop.
            if (this.IsFrontArea && resultElementSet.Count > 0)
            {
                /*上面绘制的图形可能会遮盖其他元素，因此需要按照Z序将图形绘制出来*/
                foreach (IFOGBaseResultElement iter_resultElement in resultElementSet.GetResultElementsInZOrder())
                {
                    // GetResultElementsInZOrder supplies the order, so a later element's line is
                    // drawn after an earlier one.
                    this.DrawResultElement(iter_resultElement, drawingPipes, simpleDrawer);
                }
            }
        }
        /// <summary>
        /// 绘制结果图线函数
        /// </summary>
        /// <param name="resultElement"></param>
        /// <param name="drawingPipes"></param>
        /// <param name="simpleDrawer"></param>
        private void DrawResultElement(IFOGBaseResultElement resultElement, DrawingPipe[] drawingPipes, ISimpleDrawer simpleDrawer)
        {
            // Null entries in the result set are skipped silently.
            if (resultElement == null)
                return;
            ICurveSetSetting curveSet;
            String curveName;
            IFOGCurveInfoSetting curveSetting;
            IFOGLineSetting curveLineSetting;

            curveSet = this.ContentPresentationSettings.CurveLegend.CurveSet;
            curveName = resultElement.Name;
            // Curve styles are looked up by the element's Name. An element with no matching curve
            // setting, a hidden curve or no line setting is not drawn at all.
            curveSetting = curveSet.GetCurve(curveName);
            curveLineSetting = curveSetting != null ? curveSetting.Line : null;
            if (curveSetting != null && curveSetting.IsVisible.Value && curveLineSetting != null)
            {
                IViewPortDeviceConverter currentViewPort;
                // The converter is chosen by the element's unit, so the curve's Y values follow
                // that unit's scale, not MainViewPort.
                currentViewPort = GetViewPortForUnit(resultElement.Unit);
                // The type tests run in this order, so an element that implements several of these
                // interfaces is drawn by the first branch it matches.
                if (resultElement is IFOGPipeMultivalueCurveResultElement)
                {
                    DrawPipeMultivalueResultCurve((IFOGPipeMultivalueCurveResultElement)resultElement, curveLineSetting, drawingPipes, simpleDrawer, currentViewPort);
                }
                else if (resultElement is IFOGPipeCurveResultElement)
                {
                    DrawPipeResultCurve((IFOGPipeCurveResultElement)resultElement, curveLineSetting, drawingPipes, simpleDrawer, currentViewPort);
                }
                else if (resultElement is IFOGManholeCurveResultElement)
                {
                    DrawManholeResultCurve((IFOGManholeCurveResultElement)resultElement, curveLineSetting, simpleDrawer, currentViewPort);
                }
                else if (resultElement is IProfileOutlineCurve)
                {
                    DrawOutlineCurve((IProfileOutlineCurve)(resultElement), drawingPipes, curveLineSetting, simpleDrawer, currentViewPort);
                }
                else if (resultElement is IFogProfileCurveResultElement)
                {
                }
                else if (resultElement is IFOGTimeCurveResultElement)
                {
                }
            }
        }
        /// <summary>
        /// 获取曲线下方的填充区域设置
        /// </summary>
        /// <param name="resultElement"></param>
        /// <param name="curveLineSetting"></param>
        /// <returns></returns>
        private IFOGAreaSetting GetFillAreaSetting(IFOGBaseResultElement resultElement, IFOGLineSetting curveLineSetting)
        {
            // Returns null unless the element is a filling curve with FillPipe set and a line
            // setting exists. The fill style is derived from the line setting under the element
            // name plus "_underfilling", so each filling curve gets its own area setting.
            IFOGAreaSetting fillAreaSetting;
            fillAreaSetting = null;
            if (resultElement is IFOGPipeFillingCurveResultElement)
            {
                if (((IFOGPipeFillingCurveResultElement)(resultElement)).FillPipe)
                {
                    if (curveLineSetting != null)
                    {
                        fillAreaSetting = this.m_graphicsSettingFactory.ConstructAreaSettingFromLine(curveLineSetting, resultElement.Name + "_underfilling");
                    }
                }
            }
            return fillAreaSetting;
        }
        #region Draw Curve

        /// <summary>
        /// 绘制管段多值结果曲线
        /// </summary>
        /// <param name="multivalueCurve"></param>
        /// <param name="curveLineSetting"></param>
        /// <param name="drawingPipes"></param>
        /// <param name="simpleDrawer"></param>
        /// <param name="currentViewPort"></param>
        protected virtual void DrawPipeMultivalueResultCurve(IFOGPipeMultivalueCurveResultElement multivalueCurve, IFOGLineSetting curveLineSetting, DrawingPipe[] drawingPipes, ISimpleDrawer simpleDrawer,
            IViewPortDeviceConverter currentViewPort)
        {
            // Joins the per-pipe sample points of a multivalue curve into one polyline along the
            // profile. Each pipe's samples are keyed by distance along the pipe and placed at
            // FixUpX plus that distance. lastXKeyValue and lastYKeyValue carry the previous point
            // across pipes, so a pipe's first sample can be joined to the last sample of the pipe
            // before it.
            IFOGBaseResultElement resultElement;
            ResultCurveDrawingSettings drawingSettings;
            IManholeArray manholes;
            Double lastXKeyValue, lastYKeyValue;
            resultElement = multivalueCurve;
            drawingSettings = GetCurveDrawingSettings(resultElement, curveLineSetting);
            // Manholes are indexed alongside pipes: pipe i runs from manholes[i] to manholes[i +
            // 1]. This array is therefore expected to hold one more entry than drawingPipes.
            manholes = this.ProfileDataset.Manholes;
            lastXKeyValue = 0.0d;
            lastYKeyValue = 0.0d;
            for (int iter_pipeIndex = 0; iter_pipeIndex < drawingPipes.Length; ++iter_pipeIndex)
            {
                DrawingPipe iter_drawingPipe = drawingPipes[iter_pipeIndex];
                // Null for the first pipe. It is used only in the cross-pipe branch, which
                // requires iter_pipeIndex > 0.
                DrawingPipe prevDrawingPipe = (iter_pipeIndex > 0) ? drawingPipes[iter_pipeIndex - 1] : null;
                IPipeObject iter_pipe = iter_drawingPipe.Pipe;
                IManholeObject fromManhole = manholes[iter_pipeIndex];
                IManholeObject toManhole = manholes[iter_pipeIndex + 1];
                IList<KeyValuePair<Double, IFOGBaseResultValue>> resultValueArray;
                // Samples for this pipe are looked up by pipe ID. Each entry pairs a distance
                // along the pipe with its result value.
                resultValueArray = multivalueCurve[iter_pipe.ID];
                // A pipe with no samples is skipped but leaves lastXKeyValue and lastYKeyValue
                // unchanged. The next pipe that has samples therefore joins back to the last point
                // drawn.
                if (resultValueArray != null && resultValueArray.Count > 0)
                {
                    Double curYKeyValue;
                    // Reset for each pipe and overwritten by every numeric or string sample before
                    // it is used.
                    curYKeyValue = 0.0d;
                    for (int iter_keyValueIndex = 0; iter_keyValueIndex < resultValueArray.Count; ++iter_keyValueIndex)
                    {
                        int keyValueIndex;
                        keyValueIndex = iter_keyValueIndex;
                        /* reverse order means that:
                         we need to the end from the back, instead of the front.*/
                        if (iter_pipe.IsReverseOrientation)
                        {
                            // For a reversed pipe the samples are visited from the back. With
                            // length 50 and keys 10 and 40, the loop first reads key 40, which
                            // becomes coordX 50 - 40 = 10 below, and then key 10, which becomes
                            // 40. X therefore still increases along the profile.
                            keyValueIndex = resultValueArray.Count - 1 - iter_keyValueIndex;
                        }
                        KeyValuePair<Double, IFOGBaseResultValue> iter_keyValue = resultValueArray[keyValueIndex];
                        IFOGBaseResultValue resultValue;
                        Double coordX;
                        Double xValueOfCurrentKeyValue;
                        IFOGBaseResultContent valueContent;
                        resultValue = iter_keyValue.Value;
                        coordX = resultValueArray[keyValueIndex].Key;
                        if (iter_pipe.IsReverseOrientation)
                        {
                            coordX = iter_pipe.Length - coordX;
                        }
                        // When a key exceeds the pipe length, reversal makes coordX negative. The
                        // clamp keeps such a point from landing before the pipe start.
                        if (coordX < 0.0d)
                        {
                            coordX = 0.0d;
                        }
                        xValueOfCurrentKeyValue = iter_pipe.FixUpX + coordX;
                        // The profile X is capped at the pipe's end. With FixUpX 100, FixUpNextX
                        // 150 and coordX 60, the sum is 160, and the point is drawn at 150.
                        if (xValueOfCurrentKeyValue > iter_pipe.FixUpNextX)
                        {
                            xValueOfCurrentKeyValue = iter_pipe.FixUpNextX;
                        }
                        valueContent = resultValue.Content;
                        // Only numeric content extends the polyline. String content draws labels,
                        // and any other content type only updates the previous point at the bottom
                        // of the loop.
                        if (valueContent is IFOGDoubleResultContent)
                        {
                            IFOGDoubleResultContent doubleResultContent;
                            doubleResultContent = (IFOGDoubleResultContent)valueContent;
                            curYKeyValue = doubleResultContent.Value;
                            // Within a pipe, each sample after the first is joined to the previous
                            // one. Two samples at the same X draw nothing here.
                            if (iter_keyValueIndex > 0)
                            {
                                if (lastXKeyValue != xValueOfCurrentKeyValue)
                                {
                                    //连接同一管段内相邻的两个结果点
                                    this.DrawCurveLineForPipe(simpleDrawer, iter_drawingPipe, fromManhole, toManhole, new ResultCurveSegment(lastXKeyValue, lastYKeyValue, xValueOfCurrentKeyValue, curYKeyValue), drawingSettings, currentViewPort);
                                }
                            }
                            else if (iter_pipeIndex == 0 && iter_keyValueIndex == 0)
                            {
                                //draw from fromManhole to the first point

                                this.DrawCurveLineForPipe(simpleDrawer, iter_drawingPipe, fromManhole, toManhole, new ResultCurveSegment(iter_pipe.FixUpX, curYKeyValue, iter_pipe.FixUpX, curYKeyValue),
                                    drawingSettings, currentViewPort);
                                // After the zero-length segment at the pipe start, a flat line at
                                // the first sample's value runs from FixUpX to that sample, unless
                                // the sample already sits at the start.
                                if (xValueOfCurrentKeyValue != iter_pipe.FixUpX)
                                {
                                    //draw from first point to the first key point
                                    this.DrawCurveLineForPipe(simpleDrawer, iter_drawingPipe, fromManhole, toManhole, new ResultCurveSegment(iter_pipe.FixUpX, curYKeyValue, xValueOfCurrentKeyValue, curYKeyValue), drawingSettings, currentViewPort);
                                }
                            }
                            else if (iter_pipeIndex > 0 && iter_keyValueIndex == 0)
                            {
                                //处理较为复杂的跨管段的管线--与前一个管段进行连接
                                if (lastXKeyValue != xValueOfCurrentKeyValue)
                                {
                                    Double yValueOfPiplineJoint;
                                    // Linear interpolation gives the value at the pipe boundary
                                    // FixUpX between the previous point and the current one. With
                                    // lastX 90, lastY 2, FixUpX 100, current X 110 and value 4,
                                    // the result is ((100 - 90) * 4 + (110 - 100) * 2) / 20 = 3.
                                    // The enclosing test keeps the divisor non-zero.
                                    yValueOfPiplineJoint = ((iter_pipe.FixUpX - lastXKeyValue) * curYKeyValue + (xValueOfCurrentKeyValue - iter_pipe.FixUpX) * lastYKeyValue) / (xValueOfCurrentKeyValue - lastXKeyValue);
                                    // This first piece belongs to the previous pipe.
                                    // prevDrawingPipe is passed with no from manhole, and the
                                    // current pipe's fromManhole goes in the to-manhole slot; that
                                    // is the manhole at the joint.
                                    if (lastXKeyValue != iter_pipe.FixUpX)
                                    {
                                        //draw from last key point to joint of pipelines
                                        this.DrawCurveLineForPipe(simpleDrawer, prevDrawingPipe, null, fromManhole, new ResultCurveSegment(lastXKeyValue, lastYKeyValue, iter_pipe.FixUpX, yValueOfPiplineJoint), drawingSettings, currentViewPort);
                                    }
                                    //draw at the joint of pipelines
                                    this.DrawCurveLineForPipe(simpleDrawer, prevDrawingPipe, null, fromManhole, new ResultCurveSegment(iter_pipe.FixUpX, yValueOfPiplineJoint, iter_pipe.FixUpX, yValueOfPiplineJoint), drawingSettings, currentViewPort);
                                    //draw from joint of pipelines to current key point
                                    if (xValueOfCurrentKeyValue != iter_pipe.FixUpX)
                                    {
                                        // The remaining piece is drawn on the current pipe.
                                        // fromManhole is again passed in the to-manhole slot, and
                                        // FillManhole fills a manhole only when a segment end lies
                                        // at its X.
                                        this.DrawCurveLineForPipe(simpleDrawer, iter_drawingPipe, null, fromManhole, new ResultCurveSegment(iter_pipe.FixUpX, yValueOfPiplineJoint, xValueOfCurrentKeyValue, curYKeyValue), drawingSettings, currentViewPort);
                                    }
                                }
                                else
                                {
                                    // When the previous point already sits at the current X, the
                                    // join is a zero-length segment at that X, drawn on the
                                    // current pipe with both of its manholes.
                                    this.DrawCurveLineForPipe(simpleDrawer, iter_drawingPipe, fromManhole, toManhole, new ResultCurveSegment(lastXKeyValue, lastYKeyValue, xValueOfCurrentKeyValue, curYKeyValue), drawingSettings, currentViewPort);
                                }
                            }
                            //最后一个管段的末端
                            if (iter_pipeIndex == drawingPipes.Length - 1 && iter_keyValueIndex == resultValueArray.Count - 1)
                            {
                                //draw from tail key point to the last position of current pipe
                                this.DrawCurveLineForPipe(simpleDrawer, iter_drawingPipe, fromManhole, toManhole, new ResultCurveSegment(iter_pipe.FixUpNextX, curYKeyValue, iter_pipe.FixUpNextX, curYKeyValue),
                                    drawingSettings, currentViewPort);
                                // Mirrors the start of the curve. A zero-length segment marks the
                                // last pipe's end, and a flat line at the last value then extends
                                // to FixUpNextX if the last sample stops short of it.
                                if (xValueOfCurrentKeyValue != iter_pipe.FixUpNextX)
                                {
                                    //draw from last key point to the last position of current pipe
                                    this.DrawCurveLineForPipe(simpleDrawer, iter_drawingPipe, fromManhole, toManhole, new ResultCurveSegment(xValueOfCurrentKeyValue, curYKeyValue, iter_pipe.FixUpNextX, curYKeyValue), drawingSettings, currentViewPort);
                                }
                            }
                        }
                        //绘制文字类型的结果
                        else if (valueContent is IFOGStringResultContent)
                        {
                            IFOGTextSetting textSetting;
                            IFOGStringResultContent stringValue;
                            textSetting = this.m_graphicsSettingFactory.CreateTextSetting("null");
                            stringValue = (IFOGStringResultContent)valueContent;
                            // For text results the Y values are replaced by the pipe's FromLevel
                            // and ToLevel. The label sits halfway between the previous point's X
                            // and this X, at the mean of those two levels. The first sample of the
                            // whole curve has no previous point and gets no label.
                            lastYKeyValue = iter_pipe.FromLevel;
                            curYKeyValue = iter_pipe.ToLevel;
                            if (iter_pipeIndex > 0 || iter_keyValueIndex > 0)
                            {
                                simpleDrawer.DrawString(new System.Drawing.Point(currentViewPort.ConvertToDeviceX((xValueOfCurrentKeyValue + lastXKeyValue) / 2), currentViewPort.ConvertToDeviceY((curYKeyValue + lastYKeyValue) / 2)),
                                    stringValue.Value, textSetting);
                            }
                        }
                        // Every sample, numeric or text, becomes the previous point for the next
                        // one, including across pipe boundaries.
                        lastXKeyValue = xValueOfCurrentKeyValue;
                        lastYKeyValue = curYKeyValue;
                    }
                }
            }
        }
        /// <summary>
        /// 绘制管段结果曲线
        /// </summary>
        /// <param name="pipeCurve"></param>
        /// <param name="curveLineSetting"></param>
        /// <param name="drawingPipes"></param>
        /// <param name="simpleDrawer"></param>
        /// <param name="currentViewPort"></param>
        protected virtual void DrawPipeResultCurve(IFOGPipeCurveResultElement pipeCurve, IFOGLineSetting curveLineSetting, DrawingPipe[] drawingPipes, ISimpleDrawer simpleDrawer,
            IViewPortDeviceConverter currentViewPort)
        {
            // Draws curves that have one value per pipe. A two-value result draws a sloped line
            // from the pipe start to its end. A single value draws a flat line, joined to the
            // previous pipe's value by a step at the boundary. A string draws a label at the
            // pipe's middle.
            IFOGBaseResultElement resultElement;
            ResultCurveDrawingSettings drawingSettings;
            IPipeArray pipes = this.ProfileDataset.Pipes;
            Double lastXKeyValue, lastYKeyValue;
            resultElement = pipeCurve;
            drawingSettings = GetCurveDrawingSettings(resultElement, curveLineSetting);
            lastXKeyValue = 0.0d;
            lastYKeyValue = 0.0d;
            for (int iter_pipeIndex = 0; iter_pipeIndex < pipes.Count; ++iter_pipeIndex)
            {
                // drawingPipes comes from CollectPipesToDraw, so it has the same length and order
                // as pipes.
                DrawingPipe drawingPipe = drawingPipes[iter_pipeIndex];
                IPipeObject iter_pipe = drawingPipe.Pipe;
                Double curXKeyValue;
                Double curYKeyValue;
                IFOGBaseResultValue resultValue;
                IFOGBaseResultContent valueContent;
                curXKeyValue = iter_pipe.FixUpX;
                // curXKeyValue and curYKeyValue hold the pipe's start and end profile X (FixUpX
                // and FixUpNextX). Neither holds a Y value.
                curYKeyValue = iter_pipe.FixUpNextX;
                resultValue = pipeCurve[iter_pipe.ID];
                //没有结果值时停止绘制
                if (resultValue == null)
                {
                    // The first pipe without a result ends drawing for this curve, so results for
                    // any later pipes are not shown.
                    break;
                }
                valueContent = resultValue.Content;
                // Two-value results draw each pipe on its own. No segment connects neighbouring
                // pipes.
                if (valueContent is IFOGDouble2ResultContent)
                {
                    IFOGDouble2ResultContent double2ValueContent;
                    Double keyYFromValue, keyYToValue;
                    double2ValueContent = (IFOGDouble2ResultContent)valueContent;
                    //考虑管段的反向
                    keyYFromValue = iter_pipe.IsReverseOrientation ? double2ValueContent.ToValue : double2ValueContent.FromValue;
                    keyYToValue = iter_pipe.IsReverseOrientation ? double2ValueContent.FromValue : double2ValueContent.ToValue;
                    DrawCurveLineForPipe(simpleDrawer, drawingPipe, null, null, new ResultCurveSegment(curXKeyValue, keyYFromValue, curYKeyValue, keyYToValue), drawingSettings, currentViewPort);
                    // Zero-length segments at the first pipe's start and the last pipe's end are
                    // passed through DrawCurveLineForPipe, where a segment with equal X at both
                    // ends is handled as a value change at a manhole.
                    if (iter_pipeIndex == 0)
                    {
                        DrawCurveLineForPipe(simpleDrawer, drawingPipe, null, null, new ResultCurveSegment(iter_pipe.FixUpX, keyYFromValue, iter_pipe.FixUpX, keyYFromValue), drawingSettings, currentViewPort);
                    }
                    //最后一个管段延伸到末端
                    if (iter_pipeIndex == (pipes.Count - 1))
                    {
                        DrawCurveLineForPipe(simpleDrawer, drawingPipe, null, null, new ResultCurveSegment(iter_pipe.FixUpNextX, keyYToValue, iter_pipe.FixUpNextX, keyYToValue), drawingSettings, currentViewPort);
                    }
                }
                //单值结果
                else if (valueContent is IFOGDoubleResultContent)
                {
                    IFOGDoubleResultContent doubleValueContent;
                    doubleValueContent = (IFOGDoubleResultContent)valueContent;
                    Double keyYFromValue, keyYToValue;
                    keyYFromValue = doubleValueContent.Value;
                    keyYToValue = doubleValueContent.Value;
                    //拼接过程
                    if (iter_pipeIndex > 0)
                    {
                        // Joins the previous pipe's end point to this pipe's start. If the
                        // previous pipe ends at X 100 with value 2 and this pipe starts at X 100
                        // with value 5, the segment is vertical at X 100: a step from 2 to 5.
                        this.DrawCurveLineForPipe(simpleDrawer, drawingPipe, null, null, new ResultCurveSegment(lastXKeyValue, lastYKeyValue, curXKeyValue, keyYFromValue), drawingSettings, currentViewPort);
                    }
                    lastYKeyValue = keyYToValue;
                    // lastXKeyValue takes curYKeyValue, which holds this pipe's end X, so the next
                    // pipe joins from here.
                    lastXKeyValue = curYKeyValue;
                    //绘制当前管段
                    this.DrawCurveLineForPipe(simpleDrawer, drawingPipe, null, null, new ResultCurveSegment(curXKeyValue, keyYFromValue, curYKeyValue, keyYToValue), drawingSettings, currentViewPort);
                    if (iter_pipeIndex == 0)
                    {
                        DrawCurveLineForPipe(simpleDrawer, drawingPipe, null, null, new ResultCurveSegment(iter_pipe.FixUpX, keyYFromValue, iter_pipe.FixUpX, keyYFromValue), drawingSettings, currentViewPort);
                    }
                    if (iter_pipeIndex == (pipes.Count - 1))
                    {
                        DrawCurveLineForPipe(simpleDrawer, drawingPipe, null, null, new ResultCurveSegment(iter_pipe.FixUpNextX, keyYToValue, iter_pipe.FixUpNextX, keyYToValue), drawingSettings, currentViewPort);
                    }
                }
                //绘制文字类型的结果
                else if (valueContent is IFOGStringResultContent)
                {
                    IFOGTextSetting textSetting;
                    IFOGStringResultContent stringValue;
                    Double keyYFromValue, keyYToValue;
                    textSetting = this.m_graphicsSettingFactory.CreateTextSetting("null");
                    stringValue = (IFOGStringResultContent)valueContent;
                    keyYFromValue = iter_pipe.FromLevel;
                    keyYToValue = iter_pipe.ToLevel;
                    // The label is centred at the midpoint of the pipe's X span and of its
                    // FromLevel and ToLevel, mapped with the curve's converter.
                    simpleDrawer.DrawString(ConvertToDevice((curYKeyValue + curXKeyValue) / 2, (keyYToValue + keyYFromValue) / 2, currentViewPort), stringValue.Value, textSetting);

                }
            }
        }

        /// <summary>
        /// 获取结果曲线的绘制设置
        /// </summary>
        /// <param name="resultElement"></param>
        /// <param name="curveLineSetting"></param>
        /// <returns></returns>
        private ResultCurveDrawingSettings GetCurveDrawingSettings(IFOGBaseResultElement resultElement, IFOGLineSetting curveLineSetting)
        {
            // Computed once per result element and passed unchanged to every segment of that
            // curve.
            return new ResultCurveDrawingSettings
            {
                LineSetting = curveLineSetting, 
                FillAreaSetting = GetFillAreaSetting(resultElement, curveLineSetting), 
                NeedToFillPipe = NeedToFillThePipe(resultElement)
            };
        }
        /// <summary>
        /// 绘制检查井结果曲线
        /// </summary>
        /// <param name="manholeCurve"></param>
        /// <param name="curveLineSetting"></param>
        /// <param name="simpleDrawer"></param>
        /// <param name="currentViewPort"></param>
        private void DrawManholeResultCurve(IFOGManholeCurveResultElement manholeCurve, IFOGLineSetting curveLineSetting, ISimpleDrawer simpleDrawer,
            IViewPortDeviceConverter currentViewPort)
        {
            // Draws a straight line between each pair of consecutive manholes that both have a
            // numeric result. A missing manhole, a missing result or a non-numeric result leaves
            // that pair's coordinates NaN, and the line is skipped.
            IManholeArray manholes;
            manholes = this.ProfileDataset.Manholes;
            int iter_manholeIndex = 0;
            do
            {
                Double fromX, fromY, toX, toY;
                IManholeObject manhole;
                fromX = double.NaN;
                fromY = double.NaN;
                toX = double.NaN;
                toY = double.NaN;
                manhole = manholes[iter_manholeIndex];
                if (manhole != null)
                {
                    IFOGBaseResultValue resultValue;
                    fromX = manhole.FixUpX;
                    resultValue = manholeCurve[manhole.ID];
                    if (resultValue != null && resultValue.Content is IFOGDoubleResultContent)
                    {
                        fromY = ((IFOGDoubleResultContent)resultValue.Content).Value;
                    }
                }
                manhole = manholes[iter_manholeIndex + 1];
                if (manhole != null)
                {
                    IFOGBaseResultValue resultValue;
                    toX = manhole.FixUpX;
                    resultValue = manholeCurve[manhole.ID];
                    if (resultValue != null && resultValue.Content is IFOGDoubleResultContent)
                    {
                        toY = ((IFOGDoubleResultContent)resultValue.Content).Value;
                    }
                }
                // Any NaN coordinate means one end has no usable value, so no line is drawn for
                // this pair.
                if (!double.IsNaN(fromX) && !double.IsNaN(fromY) && !double.IsNaN(toX) && !double.IsNaN(toY))
                {

                    simpleDrawer.DrawLine(ConvertToDevice(fromX, fromY, currentViewPort), ConvertToDevice(toX, toY, currentViewPort), curveLineSetting);
                }
                ++iter_manholeIndex;
            } while (iter_manholeIndex < manholes.Count);
        }
        /// <summary>
        /// 绘制管段轮廓曲线
        /// </summary>
        /// <param name="outlineCurve"></param>
        /// <param name="drawingPipes"></param>
        /// <param name="curveLineSetting"></param>
        /// <param name="simpleDrawer"></param>
        /// <param name="currentViewPort"></param>
        private void DrawOutlineCurve(IProfileOutlineCurve outlineCurve, DrawingPipe[] drawingPipes, IFOGLineSetting curveLineSetting, ISimpleDrawer simpleDrawer,
            IViewPortDeviceConverter currentViewPort)
        {
            // For each pipe, draws a polyline along its top or bottom outline, chosen by TopCurve.
            // The path starts at the from manhole's TopLevelMax or BottomLevelMin, runs through
            // the outline points DrawingPipe computes, and ends at the to manhole's matching
            // level.
            IManholeArray mainlineManholes;
            mainlineManholes = this.ProfileDataset.Manholes;
            for (int iter_pipeIndex = 0; iter_pipeIndex < drawingPipes.Length; ++iter_pipeIndex)
            {
                DrawingPipe iter_drawingPipe = drawingPipes[iter_pipeIndex];
                IPipeObject iter_pipe = iter_drawingPipe.Pipe;
                IManholeObject fromManhole = mainlineManholes[iter_pipeIndex];
                IManholeObject toManhole = mainlineManholes[iter_pipeIndex + 1];
                /*Compute the arc points*/
                System.Drawing.Point[] arcPoints = outlineCurve.TopCurve ? iter_drawingPipe.GetTopOutlinePoints(simpleDrawer, curveLineSetting) : iter_drawingPipe.GetBottomOutlinePoints(simpleDrawer, curveLineSetting);
                //起止点取两端检查井的最高或最低高程
                Double startX, endX, startHeight, endHeight;
                startX = iter_pipe.FixUpX;
                endX = iter_pipe.FixUpNextX;
                startHeight = outlineCurve.TopCurve ? fromManhole.TopLevelMax : fromManhole.BottomLevelMin;
                endHeight = outlineCurve.TopCurve ? toManhole.TopLevelMax : toManhole.BottomLevelMin;
                //绘制
                System.Drawing.Point startPoint;
                System.Drawing.Point endPoint;
                // The start and end positions use the two-argument ConvertToDrawingPipe overload,
                // not currentViewPort.
                startPoint = iter_drawingPipe.ConvertToDrawingPipe(startX, startHeight);
                endPoint = iter_drawingPipe.ConvertToDrawingPipe(endX, endHeight);
                foreach (Point outlinePoint in arcPoints)
                {
                    simpleDrawer.DrawLine(startPoint, outlinePoint, curveLineSetting);
                    // Each outline point becomes the start of the next line, so the pieces form
                    // one connected path. With no outline points, the start and end points are
                    // joined directly.
                    startPoint = outlinePoint;
                }
                simpleDrawer.DrawLine(startPoint, endPoint, curveLineSetting);
            }
        }
        #endregion Draw Curve

        /// <summary>
        /// 绘制交叉管段
        /// </summary>
        /// <param name="simpleDrawer"></param>
        private void DrawCrossingPipes(ISimpleDrawer simpleDrawer)
        {
            // Crossing pipes are drawn only on the front area and only when enabled. Each one is
            // placed at its FixUpX and centred on CrossLevelCenter, with its Height converted as a
            // Y interval.
            if (this.IsFrontArea)
            {
                if (ContentPresentationSettings.CrossingPipe.IsDraw.Value)
                {
                    for (int index = 0; index < this.ProfileDataset.CrossingPipes.Count; ++index)
                    {
                        ICrossingPipeObject iter_crossingPipe = this.ProfileDataset.CrossingPipes[index];
                        Complex.DrawCrossingPipe(simpleDrawer, MainViewPort.DevicePort,
                            ConvertToDeviceX(iter_crossingPipe.FixUpX),
                            ConvertToDeviceY(iter_crossingPipe.CrossLevelCenter),
                            ConvertToDeviceIntervalY(iter_crossingPipe.Height), ContentPresentationSettings.CrossingPipe.Area);
                    }/*end for*/
                } /*end if:Is draw crossing pipe*/
            }
        }

        /// <summary>
        /// 搜集管道信息来给绘图管段进行这项工程的准备
        /// </summary>
        /// <param name="simpleDrawer"></param>
        /// <returns></returns>
        private DrawingPipe[] CollectPipesToDraw(ISimpleDrawer simpleDrawer)
        {
            DrawingPipe[] drawingPipes;
            // One DrawingPipe is built per dataset pipe, at the same index. They are built even
            // when pipes are hidden, because the result curves need them for coordinate mapping
            // and fills.
            drawingPipes = new DrawingPipe[this.ProfileDataset.Pipes.Count];
            for (int pipeIndex = 0; pipeIndex < this.ProfileDataset.Pipes.Count; ++pipeIndex)
            {
                IPipeObject iter_pipe;
                iter_pipe = ProfileDataset.Pipes[pipeIndex];
                drawingPipes[pipeIndex] = ConstructDrawingPipe(simpleDrawer, iter_pipe);
            }
            return drawingPipes;
        }

        /// <summary>
        /// 创建绘图所需要的管段方法
        /// </summary>
        /// <param name="simpleDrawer"></param>
        /// <param name="pipeObject"></param>
        /// <returns></returns>
        protected virtual DrawingPipe ConstructDrawingPipe(ISimpleDrawer simpleDrawer, IPipeObject pipeObject)
        {
            // Each DrawingPipe maps with MainViewPort and uses the pipe presentation settings.
            // Subclasses can override this method to supply another DrawingPipe.
            return new DrawingPipe(simpleDrawer, pipeObject, MainViewPort)
            {PipeDrawingSettings = ContentPresentationSettings.Pipe};
        }
        /// <summary>
        /// 绘制剖面管网的剖面方法
        /// </summary>
        /// <param name="drawingPipes"></param>
        /// <param name="simpleDrawer"></param>
        protected virtual void DrawPipes(ISimpleDrawer simpleDrawer, DrawingPipe[] drawingPipes)
        {
            // IsDraw is read through IDrawableLinearElementSetting. When pipes are hidden, the
            // DrawingPipe objects still serve the result curves.
            if (((IDrawableLinearElementSetting)this.ContentPresentationSettings.Pipe).IsDraw.Value)
            {
                for (int iter_pipeIndex = 0; iter_pipeIndex < drawingPipes.Length; ++iter_pipeIndex)
                {
                    DrawPipe(simpleDrawer, drawingPipes[iter_pipeIndex]);
                }
            }
        }
        /// <summary>
        /// 绘制剖面管道的具体方法
        /// </summary>
        /// <param name="simpleDrawer"></param>
        /// <param name="drawingPipe"></param>
        protected virtual void DrawPipe(ISimpleDrawer simpleDrawer, DrawingPipe drawingPipe)
        {
            // Passes the front-area flag on to DrawingPipe.DrawPipe.
            drawingPipe.DrawPipe(simpleDrawer, this.IsFrontArea);
        }

        /// <summary>
        /// 绘制剖面上的检查井
        /// </summary>
        /// <param name="simpleDrawer"></param>
        protected virtual void DrawManholes(ISimpleDrawer simpleDrawer)
        {
            // Manholes are drawn in dataset order, and only when enabled in the presentation
            // settings.
            if (ContentPresentationSettings.Manhole.IsDraw.Value)
            {
                //绘制检查井
                foreach (IManholeObject iter_manhole in ProfileDataset.Manholes)
                {
                    DrawManhole(simpleDrawer, iter_manhole);
                } /*End for each*/
            }
        }

        /// <summary>
        /// 绘制检查井的方法
        /// </summary>
        /// <param name="simpleDrawer"></param>
        /// <param name="manhole"></param>
        protected virtual void DrawManhole(ISimpleDrawer simpleDrawer, IManholeObject manhole)
        {
            // The manhole is drawn at its FixUpX and spans TopLevelMax to BottomLevelMin in device
            // Y, within AreaBoundary.
            Complex.DrawManhole(simpleDrawer, AreaBoundary, manhole.IsSelected,
                ConvertToDeviceX(manhole.FixUpX), ConvertToDeviceY(manhole.TopLevelMax),
                ConvertToDeviceY(manhole.BottomLevelMin), ContentPresentationSettings.Manhole);
            //绘制已修改的检查井
            if (IsFrontArea && manhole.IsChanged)
            {
                // On the front area a changed manhole is drawn a second time, after the original,
                // at its changed levels with the same manhole settings.
                Complex.DrawChangeManhole(simpleDrawer, AreaBoundary, manhole.IsSelected,
                    ConvertToDeviceX(manhole.FixUpX), ConvertToDeviceY(manhole.ChangedTopLevelMax),
                    ConvertToDeviceY(manhole.ChangedBottomLevelMin), ContentPresentationSettings.Manhole);
            }
        }

        /// <summary>
        /// 绘制没有数据的区域
        /// </summary>
        /// <param name="simpleDrawer"></param>
        /// <param name="mainProfileDomain2D"></param>
        /// <param name="mainProfileViewPort"></param>
        private void DrawNoValueArea(ISimpleDrawer simpleDrawer, IDomain2D mainProfileDomain2D, IViewPort2D mainProfileViewPort)
        {
            // Shades the parts of the viewport that lie below the network's MinY or above its
            // MaxY. Each band spans the full viewport width. If the whole viewport lies outside
            // the data, the band covers the whole AreaBoundary height.
            if (this.IsFrontArea)
            {
                if (ContentPresentationSettings.Gabarite.IsDraw.Value)
                {
                    // Without a network extent there is nothing to compare against, so nothing is
                    // shaded.
                    if (mainProfileDomain2D != null)
                    {
                        // Lower band: when the viewport reaches below the data, the rectangle
                        // starts at the device row of the domain's MinY and runs to the area's
                        // bottom edge.
                        if (mainProfileViewPort.PhysicalPort.MinY < mainProfileDomain2D.MinY)
                        {
                            Int32 x, y;
                            Int32 borderWidth, borderHeight;
                            Rectangle noValueAreaRectangle;
                            x = this.ConvertToDeviceX(mainProfileViewPort.PhysicalPort.MinX);

                            borderWidth = this.ConvertToDeviceIntervalX(mainProfileViewPort.PhysicalPort.SizeX);
                            if (mainProfileViewPort.PhysicalPort.MaxY < mainProfileDomain2D.MinY)/* lack surveyed area*/
                            {
                                y = this.AreaBoundary.Top;
                                borderHeight = this.AreaBoundary.Height;
                            }
                            else
                            {
                                y = this.ConvertToDeviceY(mainProfileDomain2D.MinY);
                                borderHeight = this.AreaBoundary.Bottom - y;
                            }
                            noValueAreaRectangle = new Rectangle(x, y, borderWidth, borderHeight);
                            simpleDrawer.DrawRectangle(noValueAreaRectangle, ContentPresentationSettings.Gabarite.NoValueArea);
                        }

                        // Upper band: from the area's top edge down to the device row of the
                        // domain's MaxY. Both bands are checked, so a viewport that extends past
                        // the data in both directions gets two rectangles.
                        if (mainProfileViewPort.PhysicalPort.MaxY > mainProfileDomain2D.MaxY)
                        {
                            Int32 x, y;
                            Int32 borderWidth, borderHeight;
                            Rectangle noValueAreaRectangle;
                            x = this.ConvertToDeviceX(mainProfileViewPort.PhysicalPort.MinX);

                            borderWidth = ConvertToDeviceIntervalX(mainProfileViewPort.PhysicalPort.SizeX);
                            if (mainProfileViewPort.PhysicalPort.MinY > mainProfileDomain2D.MaxY)/* lack surveyed area*/
                            {
                                y = this.AreaBoundary.Top;
                                borderHeight = this.AreaBoundary.Height;
                            }
                            else
                            {
                                y = this.AreaBoundary.Top;
                                borderHeight = this.ConvertToDeviceY(mainProfileDomain2D.MaxY) - this.AreaBoundary.Top;
                            }
                            noValueAreaRectangle = new Rectangle(x, y, borderWidth, borderHeight);
                            simpleDrawer.DrawRectangle(noValueAreaRectangle, ContentPresentationSettings.Gabarite.NoValueArea);
                        }

                    }
                }
            }
        }
        /// <summary>
        /// 绘制地面线
        /// </summary>
        /// <param name="simpleDrawer"></param>
        private void DrawGroundLevel(ISimpleDrawer simpleDrawer)
        {
            // Draws the terrain as one piece per pair of kept points. GroundLevel.Type selects a
            // straight line, a filled polygon or a gradient-filled polygon, and any other value
            // draws nothing.
            if (this.IsFrontArea)
            {
                if (ContentPresentationSettings.GroundLevel.IsDraw.Value)
                {
                    IList<Point> groundLevelPointArray = ProfileDataset.GroundLevel.GetViewPortPoints(this.MainViewPort);
                    // index marks the last point kept. A point within TerrainLevelEpsolon pixels
                    // of it in X is skipped and index stays put, so the next piece starts from the
                    // same kept point. With epsilon 1 and X values 10, 11 and 30, the point at 11
                    // is skipped and one piece joins 10 to 30.
                    int index = 0;
                    for (int index2 = 1; index2 < groundLevelPointArray.Count; ++index2)
                    {
                        System.Drawing.Point[] trapezoidShape;
                        System.Drawing.Point firstPoint = groundLevelPointArray[index];
                        System.Drawing.Point iter_point = groundLevelPointArray[index2];
                        if (Math.Abs(firstPoint.X - iter_point.X) <= simpleDrawer.TerrainLevelEpsolon)
                        {
                            continue;
                        }/*Skip the point*/
                        // The four corners run from the kept point down to device row 0, across,
                        // and back up to the new point. The polygon types fill this shape; the
                        // line type uses only its two ground points.
                        trapezoidShape = new System.Drawing.Point[] { groundLevelPointArray[index], new System.Drawing.Point(groundLevelPointArray[index].X, 0), new System.Drawing.Point(groundLevelPointArray[index2].X, 0), groundLevelPointArray[index2] };
                        index = index2;

                        switch (ContentPresentationSettings.GroundLevel.Type.Value)
                        {
                            case (int)enumTerrainLevelType.fitline:
                                simpleDrawer.DrawLine(trapezoidShape[0], trapezoidShape[3], ContentPresentationSettings.GroundLevel.Line);
                                break;
                            case (int)enumTerrainLevelType.rectangle:
                                simpleDrawer.DrawPolygon(trapezoidShape, ContentPresentationSettings.GroundLevel.Area);
                                break;
                            case (int)enumTerrainLevelType.gradient:
                                simpleDrawer.DrawPolygon(trapezoidShape, ContentPresentationSettings.GroundLevel.GradientArea);
                                break;
                        }/*End of switch*/
                    }

                }
            }
        }

        /// <summary>
        /// 在管段上显示绘制的线段
        /// </summary>
        /// <param name="simpleDrawer"></param>
        /// <param name="drawingPipe"></param>
        /// <param name="fromManhole"></param>
        /// <param name="toManhole"></param>
        /// <param name="curveSegment"></param>
        /// <param name="curveDrawingSettings"></param>
        /// <param name="curveViewPortConverter"></param>
        protected virtual void DrawCurveLineForPipe(ISimpleDrawer simpleDrawer, DrawingPipe drawingPipe, IManholeObject fromManhole, IManholeObject toManhole, ResultCurveSegment curveSegment,
                ResultCurveDrawingSettings curveDrawingSettings, IViewPortDeviceConverter curveViewPortConverter)
        {
            // Maps a curve segment through the given converter onto the drawing pipe and draws it
            // if it overlaps the visible bounds horizontally. When the curve needs filling, it
            // also fills the pipe and the end manholes under the segment.
            IPipeObject currentPipe;
            IFOGLineSetting curveLineSetting;
            IFOGAreaSetting fillAreaSetting;
            System.Drawing.Point fromPoint, toPoint;
            Int32 manholeWidth;
            currentPipe = drawingPipe.Pipe;
            curveLineSetting = curveDrawingSettings.LineSetting;
            fillAreaSetting = curveDrawingSettings.FillAreaSetting;
            fromPoint = drawingPipe.ConvertToDrawingPipe(curveSegment.FromX, curveSegment.FromY, curveViewPortConverter);
            toPoint = drawingPipe.ConvertToDrawingPipe(curveSegment.ToX, curveSegment.ToY, curveViewPortConverter);
            manholeWidth = Complex.GetManholeWidth(simpleDrawer);
            //绘制结果线     
            RectangleF viewBounds = simpleDrawer.GetVisibleBoundsRectangle();
            // A segment is kept when at least one end is at or right of the left edge and at least
            // one end is at or left of the right edge. With visible X from 0 to 800, a segment
            // from 900 to 1000 is skipped, while one from -50 to 900 is drawn.
            if ((viewBounds.Left <= fromPoint.X || viewBounds.Left <= toPoint.X) 
                && (viewBounds.Right >= fromPoint.X || viewBounds.Right >= toPoint.X))
            {

                //X相同时在检查井处处理数值变化
                if (curveSegment.FromX == curveSegment.ToX)
                {
                    DrawCurveValueChangeAtManhole(curveSegment.FromX, fromPoint, toPoint, currentPipe, manholeWidth);
                }
                simpleDrawer.DrawLine(fromPoint, toPoint, curveLineSetting);
                //绘制管段填充部分
                if (curveDrawingSettings.NeedToFillPipe)
                {
                    // Filling happens per segment. Every segment of a filling curve, including the
                    // zero-length ones at pipe ends, fills its part of the pipe and any end
                    // manhole it touches.
                    this.FillPipeWithManholes(simpleDrawer, drawingPipe, curveViewPortConverter, curveSegment, fromManhole, toManhole, fillAreaSetting);
                }
            }
        }
        /// <summary>
        /// 在检查井处调整数值变化线的端点
        /// </summary>
        /// <param name="fromX"></param>
        /// <param name="fromPoint"></param>
        /// <param name="toPoint"></param>
        /// <param name="pipeObject"></param>
        /// <param name="manholeWidth"></param>
        private static void DrawCurveValueChangeAtManhole(Double fromX, System.Drawing.Point fromPoint, System.Drawing.Point toPoint, IPipeObject pipeObject, Int32 manholeWidth)
        {
            if (fromX == pipeObject.FixUpX || fromX == pipeObject.FixUpNextX)
            {
                fromPoint.X += fromX == pipeObject.FixUpX ? -manholeWidth*2 : manholeWidth*2;
                if (fromPoint.Y != toPoint.Y)
                {
                    fromPoint.X += fromX == pipeObject.FixUpX ? -1 : 1;
                }
                Int32 maxY = Math.Max(fromPoint.Y, toPoint.Y);
                fromPoint.Y = maxY;
                toPoint.Y = maxY;
            }
        }
        /// <summary>
        /// 填充管段及两端的检查井
        /// </summary>
        /// <param name="simpleDrawer"></param>
        /// <param name="drawingPipe"></param>
        /// <param name="curveViewPortConverter"></param>
        /// <param name="curveSegment"></param>
        /// <param name="fromManhole"></param>
        /// <param name="toManhole"></param>
        /// <param name="fillAreaSetting"></param>
        protected virtual void FillPipeWithManholes(ISimpleDrawer simpleDrawer, DrawingPipe drawingPipe, IViewPortDeviceConverter curveViewPortConverter, ResultCurveSegment curveSegment,
                IManholeObject fromManhole, IManholeObject toManhole, IFOGAreaSetting fillAreaSetting)
        {
            // The pipe is filled before its manholes.
            this.FillPipeItself(simpleDrawer, drawingPipe, curveSegment, fillAreaSetting);
            this.FillManholesToBothSides(simpleDrawer, curveViewPortConverter, fromManhole, toManhole, curveSegment, fillAreaSetting);
        }
        /// <summary>
        /// 将填充部分转移到管段上面准备绘图
        /// </summary>
        /// <param name="simpleDrawer"></param>
        /// <param name="drawingPipe"></param>
        /// <param name="curveSegment"></param>
        /// <param name="fillAreaSetting"></param>
        protected virtual void FillPipeItself(ISimpleDrawer simpleDrawer, DrawingPipe drawingPipe, ResultCurveSegment curveSegment,
            IFOGAreaSetting fillAreaSetting)
        {
            // DrawingPipe.FillPipe receives the segment in profile coordinates.
            drawingPipe.FillPipe(simpleDrawer, fillAreaSetting, curveSegment);
        }
        /// <summary>
        ///  填充管段两端的检查井
        /// </summary>
        /// <param name="simpleDrawer"></param>
        /// <param name="curveViewPortConverter"></param>
        /// <param name="fromManhole"></param>
        /// <param name="toManhole"></param>
        /// <param name="curveSegment"></param>
        /// <param name="fillAreaSetting"></param>
        private void FillManholesToBothSides(ISimpleDrawer simpleDrawer, IViewPortDeviceConverter curveViewPortConverter, IManholeObject fromManhole, IManholeObject toManhole,
                ResultCurveSegment curveSegment, IFOGAreaSetting fillAreaSetting)
        {
            // Either manhole may be null, for example when a segment is drawn on the previous
            // pipe; FillManhole ignores null.
            this.FillManhole(fromManhole, simpleDrawer, fillAreaSetting, curveSegment, curveViewPortConverter);
            this.FillManhole(toManhole, simpleDrawer, fillAreaSetting, curveSegment, curveViewPortConverter);
        }
        /// <summary>
        /// 是否需要填充
        /// </summary>
        /// <param name="resultElement"></param>
        /// <returns></returns>
        private static Boolean NeedToFillThePipe(IFOGBaseResultElement resultElement)
        {
            // True only for filling-curve elements with FillPipe set. Unlike GetFillAreaSetting,
            // it does not look at the line setting.
            return (resultElement is IFOGPipeFillingCurveResultElement && ((IFOGPipeFillingCurveResultElement)resultElement).FillPipe);
        }
        /// <summary>
        /// 填充检查井
        /// </summary>
        /// <param name="manholeObject"></param>
        /// <param name="simpleDrawer"></param>
        /// <param name="areaSetting"></param>
        /// <param name="curveSegment"></param>
        /// <param name="curveViewPortConverter"></param>
        protected virtual void FillManhole(IManholeObject manholeObject, ISimpleDrawer simpleDrawer, IFOGAreaSetting areaSetting, ResultCurveSegment curveSegment, IViewPortDeviceConverter curveViewPortConverter)
        {
            // A manhole is filled only when a segment end lies exactly at its FixUpX. This holds
            // for the zero-length segments at pipe ends and for segments that start or end at a
            // joint.
            if (manholeObject != null)
            {
                Double manholeVirtualX = manholeObject.FixUpX;
                if (manholeVirtualX == curveSegment.FromX || manholeVirtualX == curveSegment.ToX)/*i.e. Its not the middle manhole at all*/
                {
                    Double manholeVirtualTopY = manholeObject.TopLevelMax;
                    Double manholeVirtualBottomY = manholeObject.BottomLevelMin;
                    if (manholeVirtualX == curveSegment.FromX)
                    {
                        // The fill runs from BottomLevelMin up to the curve value, clamped to at
                        // least the bottom. With BottomLevelMin 10, a value of 12 fills 10 to 12,
                        // while a value of 8 gives a top of 10 and an empty fill.
                        manholeVirtualTopY = curveSegment.FromY < manholeVirtualBottomY ? manholeVirtualBottomY : curveSegment.FromY;
                    }
                    else if (manholeVirtualX == curveSegment.ToX)
                    {
                        manholeVirtualTopY = curveSegment.ToY < manholeVirtualBottomY ? manholeVirtualBottomY : curveSegment.ToY;
                    }
                    // Manhole levels are mapped with the curve's converter, so the fill height
                    // matches the curve's unit viewport.
                    Complex.FillManhole(simpleDrawer, curveViewPortConverter.ConvertToDeviceX(manholeVirtualX),
                        curveViewPortConverter.ConvertToDeviceY(manholeVirtualTopY), curveViewPortConverter.ConvertToDeviceY(manholeVirtualBottomY), areaSetting);
                }/*end if: Its can be drew*/
            }
        }
        /// <summary>
        /// 判断绘图区域能否绘制
        /// </summary>
        /// <returns></returns>
        public override Boolean CanDrawArea()
        {
            // Besides whatever the base class requires, an area without settings cannot be drawn.
            return base.CanDrawArea() && this.Settings != null;
        }
        #endregion
        /// <summary>
        /// 结果曲线的绘制设置
        /// </summary>
        protected class ResultCurveDrawingSettings
        {
            /// <summary>
            /// Line style taken from the curve legend entry that matches the element's name.
            /// </summary>
            public IFOGLineSetting LineSetting
            {
                get;
                set;
            }
            
            /// <summary>
            /// 填充区域设置
            /// </summary>
            public IFOGAreaSetting FillAreaSetting
            {
                // Null unless the element is a filling curve with FillPipe set.
                get;
                set;
            }
            /// <summary>
            /// 是否需要填充管道
            /// </summary>
            public Boolean NeedToFillPipe
            {
                // When false, no pipe or manhole fill is drawn for any segment of the curve.
                get;
                set;
            }
        }
    }
}
