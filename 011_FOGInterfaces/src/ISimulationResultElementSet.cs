/*
 * Named collection of simulation result elements. Elements are looked up by name, tested with
 * IsExist, enumerated, cleared or added in bulk. Each AddNew factory creates one kind of element
 * (value, profile curve, manhole curve, pipe curve, multivalue pipe curve or outline curve) from a
 * name, caption and unit, and returns it with its specific type so the caller can fill it in.
 * GetResultElementsInZOrder gives a second enumeration, ordered by z-order.
 */
using System;
using System.Collections.Generic;

namespace FOG.Interfaces
{
    public interface ISimulationResultElementSet : IEnumerable<IFOGBaseResultElement>
    {
        IFOGBaseResultElement this[String name] { get; }

        Boolean IsExist(String name);
        Int32 Count { get; }

        void Clear();
        
        void AddResultElements(System.Collections.Generic.IEnumerable<IFOGBaseResultElement> elements);

        /// <summary>
        /// Every factory except the outline curve comes in two forms: without a z-order, or with an
        /// explicit Int32 zOrder.
        /// </summary>
        IFOGValueResultElement AddNewValueResultElement(String name, String caption, String unit);
        IFOGValueResultElement AddNewValueResultElement(String name, String caption, String unit, Int32 zOrder);

        IFogProfileCurveResultElement AddNewCurveResultElement(String name, String caption, String unit);
        IFogProfileCurveResultElement AddNewCurveResultElement(String name, String caption, String unit, Int32 zOrder);

        IFOGManholeCurveResultElement AddNewManholeCurveResultElement(String name, String caption, String unit);
        IFOGManholeCurveResultElement AddNewManholeCurveResultElement(String name, String caption, String unit, Int32 zOrder);

        IFOGPipeCurveResultElement AddNewPipeCurveResultElement(String name, String caption, String unit);
        IFOGPipeCurveResultElement AddNewPipeCurveResultElement(String name, String caption, String unit, Int32 zOrder);

        IFOGPipeMultivalueCurveResultElement AddNewPipeMultivalueCurveResultElement(String name, String caption, String unit);
        IFOGPipeMultivalueCurveResultElement AddNewPipeMultivalueCurveResultElement(String name, String caption, String unit, Int32 zOrder);

        /// <summary>
        /// The outline curve factory takes only a name, caption and unit, with no zOrder overload.
        /// </summary>
        IProfileOutlineCurve AddNewOutlineCurve(String name, String caption, String unit);

        IEnumerable<IFOGBaseResultElement> GetResultElementsInZOrder();
    }
}
