/*
 * Serves as the base for searches on one network element. The constructor resolves that element
 * from the structure by name, and every later call works on it. A subclass turns a search pattern
 * into a where clause and passes it to Find, which returns row names pairing each match's ID field
 * value with its OID. Those OIDs can then be passed to SelectFeatures, DeselectFeatures or
 * ZoomToFeatures to act on the element's feature layer in the map. Element has a public setter, so
 * a caller can change the target after construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.Controls;
using FOG.Common.Properties;
using FOG.Project.Objects.Row;
using FOG.Interfaces;

namespace FOG.Project.Network.Find
{
	/// <summary>
	/// FogSearchStrategy
	/// </summary>
	public abstract class FogSearchStrategy
	{
		/// <summary>
		/// Name of Strategy
		/// </summary>
		public string Name { get; protected set; }

		/// <summary>
		/// Structure
		/// </summary>
		public IFogStructure Structure { get; private set;}

		/// <summary>
		/// Element
		/// </summary>
		public IFogElement Element { get; set; }

		/// <summary>
		/// Create instance of <see cref="FogSearchStrategy"/>
		/// </summary>
		/// <param name="structure">Network structure</param>
		/// <param name="elementName">Element alias</param>
		protected FogSearchStrategy(IFogStructure structure, string elementName)
		{
			// Both arguments are checked before the lookup, so a null name never reaches the
			// structure indexer.
			if (structure == null)
			{
				throw new ArgumentNullException("structure");
			}

			if (elementName == null)
			{
				throw new ArgumentNullException("elementName");
			}

			Structure = structure;
			Element = Structure[elementName];

			// An unknown name gives a null element, reported as out of range rather than failing
			// later on first use.
			if (Element == null)
			{
				throw new ArgumentOutOfRangeException("elementName");
			}
		}

		/// <summary>
		/// Find matching case
		/// </summary>
		/// <param name="searchPattern">Search pattern</param>
		/// <returns>Find results</returns>
		public abstract IFogRowName[] FindMatchingCase(string searchPattern);

		/// <summary>
		/// Find ignoring case
		/// </summary>
		/// <param name="searchPattern">Search pattern</param>
		/// <returns>Find results</returns>
		public abstract IFogRowName[] FindIgnoringCase(string searchPattern);

		/// <summary>
		/// Select by oid list
		/// </summary>
		/// <param name="context">The current map context</param>
		/// <param name="selectedOids">Features ids list</param>
		/// <param name="combinationMethod">Combination method</param>
		public void SelectFeatures(FOG.Common.ApplicationContext context, int[] selectedOids, esriSelectionResultEnum combinationMethod)
		{
			IFeatureLayer fLayer = Element.ESRIFeatureLayer;

			// This check runs before the empty-list test, so a layer that cannot be selected
			// throws even when no OIDs are passed.
			if (!fLayer.Selectable)
			{
				throw new FogValidationException(Resources.ERROR_FEATURE_LAYER_IS_NOT_SELECTABLE_TEMPLATE, fLayer.Name);
			}

			// A null or empty list returns without touching the selection, so combinationMethod is
			// not applied at all.
			if ((selectedOids == null) || ((selectedOids != null) && (selectedOids.Length == 0)))
			{
				return;
			}

			IQueryFilter queryfilter = GdbUtils.CreateQueryFilter(string.Empty, FogQueryConstructor.QualifiedOidInList(Element, selectedOids));
			context.DefaultMapContext.SelectFeatures(Element.ESRIFeatureLayer, queryfilter, combinationMethod, false);

			// Only the selection draw phase is refreshed, not the whole view.
			Element.Refresh(esriViewDrawPhase.esriViewGeoSelection);
			CommonUtils.ReleaseComObject(queryfilter);
		}

		/// <summary>
		/// Deselect feature
		/// </summary>
		/// <param name="context">The current map context</param>
		/// <param name="selectedOids">List of oids</param>
		public void DeselectFeatures(FOG.Common.ApplicationContext context, int[] selectedOids)
		{
			IFeatureLayer fLayer = Element.ESRIFeatureLayer;

			if (!fLayer.Selectable)
			{
				throw new FogValidationException(Resources.ERROR_FEATURE_LAYER_IS_NOT_SELECTABLE_TEMPLATE, fLayer.Name);
			}

			// There is no empty-list guard here, so null or empty OID lists go straight to the map
			// context.
			context.DefaultMapContext.DeselectFeatures(Element.ESRIFeatureLayer, selectedOids);
			Element.Refresh(esriViewDrawPhase.esriViewGeoSelection);
		}

		/// <summary>
		/// Zoom to selected features
		/// </summary>
		/// <param name="context">The current map context</param>
		/// <param name="selectedOids">Oids collection</param>
		public void ZoomToFeatures(FOG.Common.ApplicationContext context, int[] selectedOids)
		{
			IFeatureClass featureClass = Element.ESRIFeatureClass;
			IEnvelope totalEnvelope = null;

			// The cursor is disposed before the envelope is used, which is why envelopes are
			// merged inside the loop.
			using (FOGCursor cursor = FOGCursor.MakeSearchCursor(featureClass.GetFeatures(selectedOids, true)))
			{
				foreach (IFeature feature in cursor.Features)
				{
					// The first feature's envelope becomes the running total and each later one is
					// unioned into it, so totalEnvelope stays null when no features are found.
					if (totalEnvelope == null)
					{
						totalEnvelope = feature.Shape.Envelope;
					}
					else
					{
						totalEnvelope.Union(feature.Shape.Envelope);
					}
				}
			}

		    if (GeometryUtils.IsNullOrEmpty(totalEnvelope))
		    {
		        return;
		    }
		    // A single point, or features lined up exactly horizontally or vertically, give zero
		    // height or width, which cannot be zoomed to.
		    if ((totalEnvelope.Height == 0) || (totalEnvelope.Width == 0))
		    {
		        esriUnits baseUnits = esriUnits.esriUnknownUnits;
		        if (Element.ESRISpatialReference is IGeographicCoordinateSystem)
		        {
		            baseUnits = esriUnits.esriDecimalDegrees;
		        }
		        else if (Element.ESRISpatialReference is IProjectedCoordinateSystem)
		        {
		            baseUnits = esriUnits.esriMeters;
		        }

		        // The padding is always 50 meters, converted to degrees for geographic data and
		        // kept in meters for projected data. Any other reference leaves the target units
		        // unknown.
		        double expandValue = CommonUtils.ConvertUnit(50, esriUnits.esriMeters, baseUnits);

		        // With asRatio false the expansion is an added distance, not a scale factor.
		        totalEnvelope.Expand(expandValue, expandValue, false);
		    }

		    // The envelope is in the element's spatial reference, so it is projected to the focus
		    // map before the extent is set.
		    context.DefaultMapContext.SetMapExtent(GeometryUtils.Project(totalEnvelope, context.FocusMap), 20);
		    context.DefaultMapContext.Refresh();
		}

		/// <summary>
		/// Find by where clause
		/// </summary>
		/// <param name="whereClause">WhereClause</param>
		/// <returns>Results</returns>
		protected IFogRowName[] Find(string whereClause)
		{
			// The field list built here limits what the cursor fetches, with the ID field named
			// explicitly.
			var queryFilter = GdbUtils.CreateQueryFilter(
				FogQueryConstructor.MakeFieldsList(Element, true, false, Element.Fields.IDFieldName),
				whereClause);

			var result = new List<IFogRowName>();

			using (FOGCursor cursor = FOGCursor.MakeSearchCursor(Element.ESRIFeatureClass, queryFilter, true))
			{
				// The index is read once, outside the loop, and reused for every row.
				int idIndex = Element.Fields.IDField.ESRIIndex;

				foreach (IRow row in cursor.Rows)
				{
					// The ID value is cast to string, and the row's OID is kept so the result can
					// later drive selection or zooming.
					result.Add(new FogRowName(Element, (string)GdbUtils.GetRowValue(row, idIndex)) { OID = row.OID });
				}
			}

			CommonUtils.ReleaseComObject(queryFilter);

			return result.ToArray();
		}
	}
}
