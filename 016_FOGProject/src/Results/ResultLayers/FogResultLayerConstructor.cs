using FOG.Common;
using FOG.Interfaces;
using System;
using System.Drawing;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;

using ESRI.ArcGIS.DataSourcesRaster;
using ESRI.ArcGIS.SystemUI;

namespace FOG.Project.Results.ResultLayers {
  public abstract class FogResultLayerConstructor {
    public IFogStructure Structure {
      get;
      set;
    }
    protected virtual void Validate() {
      if (Structure == null) {
        throw new InvalidOperationException("Structure property is null");
      }
    }
    /// <summary>
    /// Returns classesCount + 1 break values, ending at the last entry in values. The classifier
    /// may adjust classesCount through the ref argument.
    /// </summary>
    protected double[] GenerateQuantileClassBreaks(object values, object frequencies, int classesCount) {
      IClassifyGEN classifier = new QuantileClass();
      classifier.Classify(values, frequencies, ref classesCount);
      object classBreaks = classifier.ClassBreaks;
      double[] classBreakValues = (double[])classBreaks;
      // for simple fixed number of nodes populated we will not have any interval breaks, so assume a switching point at 0%, 20%, 40%, 60%, 80%, 100% at the next call
      // in case we actually DO have a valid break, replace just the last element
      if (classBreakValues.Length == 0) {
        // With no breaks from the classifier, even percentage steps are used; for 5 classes that
        // is 0, 20, 40, 60, 80, 100.
        classBreakValues = new double[classesCount + 1];
        for (int i = 0; i < classesCount + 1; i++) {
          classBreakValues[i] = 100.0 * i / classesCount; //0, 20, 40, 60, 80, 100
        }
      }
      else {
        Array resultValues = (Array)values;
        // set the last value according to the maximum actual value
        classBreakValues[classBreakValues.Length - 1] = (double)resultValues.GetValue(resultValues.Length - 1);
      }
      return classBreakValues;
    }
    protected static void ApplyLegendItemSizeToSymbol(IFogResultLegendItem legendItem, ISymbol symbol) {
      // A size of -1 keeps the symbol's own size or width.
      if (legendItem.Size != -1) {
        if (symbol is IMarkerSymbol) { //node
          ((IMarkerSymbol)symbol).Size = legendItem.Size;
        }
        else if (symbol is ILineSymbol) { //pipe, tank, weir, pump, valve
          ((ILineSymbol)symbol).Width = legendItem.Size;
        }
      }
    }
    protected ISymbol GetColoredSymbol(IFeatureLayer baseLayer, IFOGResultLayerLegend legend, esriGeometryType classGeometryType, IFogResultLegendItem legendItem) {
      ISymbol newSymbol;
      // Inherited symbols keep the base layer's styling and change only colour; other symbol types
      // come back unchanged.
      if (legend.InheritSymbolsFromBaseClass) {
        newSymbol = legend.InheritSymbol(baseLayer);
        if (newSymbol is IMarkerSymbol) {
          ((IMarkerSymbol)newSymbol).Color = GraphicalUtils.CreateColor(legendItem.Color);
        }
        else if (newSymbol is ILineSymbol) {
          ((ILineSymbol)newSymbol).Color = GraphicalUtils.CreateColor(legendItem.Color);
        }
      }
      else {
        newSymbol = legend.DefaultSymbolProvider.MakeDefaultSymbol(classGeometryType, legendItem.Color);
      }
      return newSymbol;
    }
  }
}
