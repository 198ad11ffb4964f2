/*
 * Runs an automatic batch assignment that connects site data layers to connection points. Assign
 * resets Results, filters the option's site layers into m_validSiteLayers, and opens one editing
 * session over all connection rows. It optionally breaks existing runoff-area connections, then
 * hands each valid layer to a subclass-made HeCoreSiteAreaClassAssigner. All of these assigners
 * share one catchment intersection indicator and the converted maximum distance. Per-layer results
 * are merged into Results and the session is saved once at the end, while subclasses may override
 * layer filtering and the per-layer loop.
 */
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using FOG.Common;
using FOG.Common.ArcGisSystem;
using FOG.Common.ProgressBars;
using FOG.Interfaces;
using FOG.Project.DorneTia.Catchment;

namespace FOG.Project.DorneTia.Catchment.Assign.Automatic
{
	public abstract class HeCoreBatchSiteDataAssigner : IHeBatchSiteDataAssigner
	{
		/// <summary>
		/// Maximum search distance in meters, copied from Options and clamped by
		/// SetDistanceToValidValue during each Assign; it stays zero until the first run.
		/// </summary>
		private double m_distance;
		/// <summary>
		/// Filled by FindValidSiteLayers and cleared when Assign finishes, so it holds layers only
		/// while an assignment is running.
		/// </summary>
		protected List<IFogSiteLayer> m_validSiteLayers = new List<IFogSiteLayer>();
		protected IFogAreaIntersectingCatchmentIndicator m_catchmentIntersectionIndicator;

		protected HeCoreBatchSiteDataAssigner(IFogStructure structure)
		{
			Structure = structure;
		}

		public IHeCoreAutomaticSiteAssigningOptions Options { get; set; }

		public IFogProgressBar ProgressBar { get; set; }

		public IFogProgressBar AuxiliaryProgressBar { get; set; }

		public IHeBatchRunoffSourceAssignerResults Results { get; protected set; }

		protected IFogStructure Structure { get; private set; }

		/// <summary>
		/// Options must be set before calling; ProgressBar and AuxiliaryProgressBar may be left
		/// null.
		/// </summary>
		public void Assign()
		{
			// Replaced on every call, so an early return still leaves an empty, non-null result
			// set.
			Results = new HeBatchRunoffSourceAssignerResults();

			// Exits before any edit session is opened when a required representation point layer
			// has no rows.
			if (!IsRepresentationPointLayerValid()) return;
			FindValidSiteLayers();

			if (m_validSiteLayers.Count == 0)
				return;

			// Dummy bars let the rest of the run report progress without null checks.
			if (ProgressBar == null)
				ProgressBar = new DummyProgressBar();

			if (AuxiliaryProgressBar == null)
				AuxiliaryProgressBar = new DummyProgressBar();

			IFogConnectionRowEditingSession connectionRowEditingSession =
				ConnectionRowDataset.EditAllConnections();

			// Clamped before any layer is processed because AssignSiteLayers and
			// CalculateAssignmentDomainExtent both read m_distance.
			SetDistanceToValidValue();

			try
			{
				if (Options.RemoveExistingConnections)
				{
					BreakAllConnectionsToConnectionPoints(connectionRowEditingSession.Connections);
				}

				AssignSiteLayers(connectionRowEditingSession.Connections);

				// Reached only when breaking and assigning both finish without an exception;
				// otherwise nothing is saved here.
				connectionRowEditingSession.SaveChanges();
			}
			finally
			{
				// Clearing keeps the next call from appending onto this call's layers, since
				// FindValidSiteLayers only adds.
				m_validSiteLayers.Clear();
			}
		}

		private IFogConnectionRowDataset ConnectionRowDataset
		{
			get { return Structure.Catchment.GetConnectionRowDataset(); }
		}

		private void BreakAllConnectionsToConnectionPoints(
			IFogConnectionTableRowCollection connectionTableRowCollection)
		{
			// Breaks runoff-area connections but leaves catchment connections, limited to selected
			// connection points or selected site features when those options are on; locked
			// connections are kept unless OverrideLockedConnections is set.
			HeConnectionPointConnectionBreakingStrategy strategy =
				new HeConnectionPointConnectionBreakingStrategy
				{
					Structure = Structure,
					IsConnectionPointSelection = Options.SelectedConnectionPoints,
					IsAreaSelection = Options.SelectedSiteData,
					OverrideLockedConnections = Options.OverrideLockedConnections,
					BreakRunoffAreas = true,
					BreakCatchments = false
				};


			strategy.BreakConnections(connectionTableRowCollection);
		}

		protected virtual void AssignSiteLayers(IFogConnectionTableRowCollection connectionTableRowCollection)
		{
			// One equal progress share per layer; each share is claimed by CreateShareCoverer
			// inside the loop.
			ProgressBar.PrepareSimpleTaskSharing(m_validSiteLayers.Count);

			// One indicator is shared by every layer's assigner and disposed after the last layer.
			using (IFogAreaIntersectingCatchmentIndicator indicator = CreateCatchmentIntersectionIndicator())
			{
				// Converts the meter distance once into the units of the connection points'
				// spatial reference, which every per-layer assigner then uses.
				double realMaxDistance =
					GeometryUtils.GetDistanceFromMeters(
						Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME].ESRISpatialReference, m_distance);

				foreach (IFogSiteLayer layer in m_validSiteLayers)
				{
					IFogProgressBar partProgressBar = ProgressBar.CreateShareCoverer();
					try
					{
						HeCoreSiteAreaClassAssigner siteAreaClassAssigner = CreateSiteAreaClassAssigner();
						siteAreaClassAssigner.SiteLayer = layer;
						siteAreaClassAssigner.ProgressBar = partProgressBar;
						siteAreaClassAssigner.AuxiliaryProgressBar = AuxiliaryProgressBar;
						siteAreaClassAssigner.CatchmentIntersectionIndicator = indicator;
						// The cast throws InvalidCastException unless the session supplied an
						// HeConnectionTableRowCollection.
						siteAreaClassAssigner.ConnectionTableRows = ((HeConnectionTableRowCollection) connectionTableRowCollection);
						siteAreaClassAssigner.MaxDistance = realMaxDistance;
						siteAreaClassAssigner.Options = Options;
						siteAreaClassAssigner.Assign();
						// Merges this layer's results before the next layer runs, so a later layer
						// with the same element name overwrites the earlier entry.
						OnSiteLayerAssigned(siteAreaClassAssigner);
					}
					finally
					{
						// Disposed even when the assigner throws, so the share is closed before
						// the exception leaves the loop.
						if (partProgressBar != null)
							partProgressBar.Dispose();
					}
				}
			}
		}

		protected abstract HeCoreSiteAreaClassAssigner CreateSiteAreaClassAssigner();

		protected IFogAreaIntersectingCatchmentIndicator CreateCatchmentIntersectionIndicator()
		{
			return ((HeCoreCatchmentEngine) Structure.Catchment).CreateCatchmentIntersectionIndicator();
		}

		private void OnSiteLayerAssigned(HeCoreSiteAreaClassAssigner siteAreaClassAssigner)
		{
			// The flag is ORed, so it stays true once any layer reports it.
			Results.WereSourcesWithEmptyNamesFoundAndIgnored |=
				siteAreaClassAssigner.Results.WereSourcesWithEmptyNamesFoundAndIgnored;

			IDictionary<string, IList<int>> oids = siteAreaClassAssigner.Results.NewlyCreatedOids;
			if (oids != null)
			{
				// Only the list keyed by this layer's own element name is copied; other keys in
				// the assigner's results are ignored.
				if (oids.ContainsKey(siteAreaClassAssigner.SiteLayer.Element.InternalName))
				{
					Results.NewlyCreatedOids[siteAreaClassAssigner.SiteLayer.Element.InternalName] =
						oids[siteAreaClassAssigner.SiteLayer.Element.InternalName];
				}
			}
		}

		/// <summary>
		/// Builds the search area from the connection-point envelope (selected or all features),
		/// unioned with each non-empty valid site layer's envelope (selected or all) and then grown
		/// additively by twice m_distance. Call it only during Assign, because m_distance is set
		/// and m_validSiteLayers filled there, and the list is cleared afterwards.
		/// </summary>
		protected IEnvelope CalculateAssignmentDomainExtent()
		{
			IFogElement connectionPointsElement =
				Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];

			IEnvelope combinationEnvelope;
			if (Options.SelectedConnectionPoints)
			{
				combinationEnvelope = GdbUtils.GetCommonEnvelopeForSelectedFeatures(
					connectionPointsElement.ESRIFeatureLayer, null);
			}
			else
			{
				combinationEnvelope = GdbUtils.GetCommonEnvelope(connectionPointsElement.ESRIFeatureClass);
			}
			//получили envelope точек подключения

			if (combinationEnvelope == null)
				combinationEnvelope = new EnvelopeClass
				                      {
				                      	SpatialReference = connectionPointsElement.ESRISpatialReference
				                      };

			foreach (IFogSiteLayer siteLayer in m_validSiteLayers)
			{
				IFogElement element = siteLayer.Element;

				if (element.IsEmpty)
					continue;

				IEnvelope siteLayerEnvelope;
				if (Options.SelectedSiteData)
				{
					siteLayerEnvelope = GdbUtils.GetCommonEnvelopeForSelectedFeatures(
						element.ESRIFeatureLayer, null);
				}
				else
				{
					siteLayerEnvelope = GdbUtils.GetCommonEnvelope(element.ESRIFeatureClass);
				}

				// Projected before the union so both envelopes share the connection points'
				// spatial reference.
				GeometryUtils.Project(siteLayerEnvelope, combinationEnvelope.SpatialReference);
				combinationEnvelope.Union(siteLayerEnvelope);
			}

			combinationEnvelope.Expand(2.0*m_distance, 2.0*m_distance, false);
			return combinationEnvelope;
		}

		private void SetDistanceToValidValue()
		{
			// Example: NaN, infinity or -5 become 0, while 25 stays 25.
			m_distance = Options.MaximumDistance;
			if (Double.IsNaN(m_distance) || Double.IsInfinity(m_distance) || m_distance < 0)
				m_distance = 0;
		}

		/// <summary>
		/// Returns false only when the relative position uses representation points and the chosen
		/// layer is present, valid and has no rows; a null or invalid layer, or any other position,
		/// passes.
		/// </summary>
		private bool IsRepresentationPointLayerValid()
		{
			if (Options.RelativePosition == SiteFeatureRelativePosition.RepresentationPointToCentroid ||
			    Options.RelativePosition == SiteFeatureRelativePosition.RepresentationPointToNearest)
			{
				IFeatureLayer layer = Options.RepresentationPointsLayer;
				if (layer != null && layer.Valid)
				{
					bool isEmpty = GdbUtils.IsEmpty((ITable) layer.FeatureClass);

					if (isEmpty)
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// With SelectedSiteData off, any layer that has an element passes; with it on, the element
		/// must be a valid feature layer whose selection contains a feature with a non-null ID
		/// field.
		/// </summary>
		protected virtual bool CheckIfSiteLayerIsCompatibeWithOptions(IFogSiteLayer siteLayer)
		{
			if (siteLayer == null || siteLayer.Element == null)
				return false;

			if (!Options.SelectedSiteData)
				return true;

			IFogElement element = siteLayer.Element;

			if (!element.IsFeatureLayer)
				return false;

			IFeatureLayer layer = element.ESRIFeatureLayer;
			if (layer == null || !layer.Valid)
				return false;

			IFogField idField = element.Fields.IDField;
			var selectQueryFilter = GdbUtils.CreateQueryFilter(
				string.Empty, FogQueryConstructor.FieldIsNotNull(idField.ESRIName));

			bool hasNotEmptySelection = layer.HasNotEmptySelection(selectQueryFilter);
			if (!hasNotEmptySelection)
				return false;

			return true;
		}

		private void FindValidSiteLayers()
		{
			if (Options.SiteLayers != null)
			{
				foreach (IFogSiteLayer siteLayer in Options.SiteLayers)
				{
					if (CheckIfSiteLayerIsCompatibeWithOptions(siteLayer))
						m_validSiteLayers.Add(siteLayer);
				}
			}
		}
	}
}
