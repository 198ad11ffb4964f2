/*
 * Builds pipe width intervals from class breaks on the pipe element's DIAMETER field. The break
 * values come from a natural-breaks classification of the field's histogram, from the modal
 * classification dialog, or from intervals passed in. CreateWidthIntervals then turns n+1
 * boundaries into n intervals with widths 1, 2, 3 and so on. DefaultIntervals is a fixed six-step
 * set built on first access and cached.
 */
#region

using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.CartoUI;
using ESRI.ArcGIS.esriSystem;
using FOG.Interfaces;
using Constants = FOG.Interfaces.StructureConstants;
using IHistogram = ESRI.ArcGIS.CartoUI.IHistogram;
using ITableHistogram = ESRI.ArcGIS.Carto.ITableHistogram;
using System.Collections.ObjectModel;

#endregion

namespace FOG.Project.DorneTia.Settings.Symbology
{
    internal sealed class FOGHystemExtranPipeWidthBreaksFactory
    {
        #region Fields

        private IFogElement m_pipeElement;
        private ReadOnlyCollection<PipeWidthInterval> m_defaultIntervals;
        #endregion

        public FOGHystemExtranPipeWidthBreaksFactory(IFogElement pipeElement)
        {
            m_pipeElement = pipeElement;
        }

        /// <summary>
        /// The last default interval runs from 5 to double.MaxValue with width 6, so every diameter
        /// of 0 or more falls in some interval.
        /// </summary>
        public ReadOnlyCollection<PipeWidthInterval> DefaultIntervals
        {
            get
            {
                if (m_defaultIntervals == null)
                {
                    m_defaultIntervals =
                        new ReadOnlyCollection<PipeWidthInterval>(
                            new[]
                                {
                                    new PipeWidthInterval(0d, 1d, 1d),
                                    new PipeWidthInterval(1d, 2d, 2d),
                                    new PipeWidthInterval(2d, 3d, 3d),
                                    new PipeWidthInterval(3d, 4d, 4d),
                                    new PipeWidthInterval(4d, 5d, 5d),
                                    new PipeWidthInterval(5d, double.MaxValue, 6d)
                                });
                }
                return m_defaultIntervals;
            }
        }

        #region Class Breaks methods

        /// <summary>
        /// breaksCount passes in the requested number of classes and returns the count set by
        /// Classify. A cancelled dialog yields an empty array.
        /// </summary>
        public PipeWidthInterval[] GenerateClassBreaks(int hWnd, ref int breaksCount)
        {
            IHistogram histogram;
            var classifications = GetNaturalBreaksClassification(ref breaksCount, out histogram);
            IClassificationDialog classDialog = new ClassificationDialog();
            classDialog.Classification = classifications.ClassID;
            classDialog.SetHistogramData(histogram);
            classDialog.ClassBreaks = classifications.ClassBreaks;
            if (classDialog.DoModal(hWnd))
            {
                // Uses the dialog's breaks and falls back to the computed natural breaks when the
                // dialog returns null.
                return CreateWidthIntervals((double[])(classDialog.ClassBreaks ?? classifications.ClassBreaks));
            }
            return new PipeWidthInterval[0];
        }

        public PipeWidthInterval[] GenerateClassBreaks(int hWnd, IList<PipeWidthInterval> breaks)
        {
            IClassificationDialog classDialog = new ClassificationDialog();
            classDialog.SetHistogramData(GetHistogram());
            if (breaks != null && breaks.Count > 0)
            {
                // Existing intervals become n+1 boundaries: every Start plus the last End. For
                // example, (0,1) and (1,4) give the boundaries {0, 1, 4}.
                double[] classBreaks = new double[breaks.Count + 1];
                for (int i = 0; i < breaks.Count; i++)
                {
                    classBreaks[i] = breaks[i].Start;
                }
                classBreaks[breaks.Count] = breaks[breaks.Count - 1].End;
                classDialog.ClassBreaks = classBreaks;
            }
            if (classDialog.DoModal(hWnd))
            {
                return CreateWidthIntervals((double[])classDialog.ClassBreaks);
            }
            // On cancel the given intervals come back unchanged as a new array.
            if (breaks != null)
            {
                return breaks.ToArray();
            }
            return new PipeWidthInterval[0];
        }

        /// <summary>
        /// Same natural-breaks classification as the dialog overload but without showing any UI.
        /// </summary>
        public PipeWidthInterval[] GenerateClassBreaks(ref int breaksCount)
        {
            var classifications = GetNaturalBreaksClassification(ref breaksCount);
            return CreateWidthIntervals((double[])classifications.ClassBreaks);
        }

        private IClassifyGEN GetNaturalBreaksClassification(ref int breaksCount)
        {
            IHistogram histogram;
            return GetNaturalBreaksClassification(ref breaksCount, out histogram);
        }

        /// <summary>
        /// The histogram is returned as well so the dialog overload can show the same data that was
        /// classified.
        /// </summary>
        private IClassifyGEN GetNaturalBreaksClassification(ref int breaksCount, out IHistogram histogram)
        {
            histogram = GetHistogram();

            object value, frequency;
            histogram.GetHistogram(out value, out frequency);
            IClassifyGEN classifications = new NaturalBreaksClass();
            classifications.Classify(value, frequency, ref breaksCount);
            return classifications;
        }

        private IHistogram GetHistogram()
        {
            ITableHistogram tableHistogram = new TableHistogram();
            tableHistogram.Field = m_pipeElement.Fields.FindESRIName(Constants.Pipes.DIAMETER);
            tableHistogram.Table = ((IFogDataLayerSet)m_pipeElement).ESRITable;
            return (IHistogram)tableHistogram;
        }

        /// <summary>
        /// n boundaries give n-1 intervals with widths 1, 2, 3 and so on in order. For example, {0,
        /// 1, 5, 10} gives (0,1,1), (1,5,2) and (5,10,3), and one or zero boundaries give an empty
        /// array.
        /// </summary>
        private PipeWidthInterval[] CreateWidthIntervals(double[] classBreaks)
        {
            int size = classBreaks.Length - 1;
            PipeWidthInterval[] result = size > 0 ? new PipeWidthInterval[size] : new PipeWidthInterval[0];
            double current = 1.0;
            for (int i = 0; i < size; i++)
            {
                result[i] = new PipeWidthInterval(classBreaks[i], classBreaks[i + 1], current++);
            }
            return result;
        }
        #endregion


    }
}
