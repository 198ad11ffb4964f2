/*
 * Models a manhole node backed by a geodatabase feature. It registers the manhole's own fields as
 * internal properties, plus external properties that mirror fields of a hydrant record. Two nested
 * helpers handle the hydrants and the cached demand rows. Store and Reset run in a fixed order:
 * connected pipes first (only when the ID or elevation changed), then hydrants, then demand data,
 * then the base object. The m_saving flag makes a nested Store or Reset call return at once.
 * Setting an elevation writes it to the matching pipe end and derives the bottom level from the
 * widest connected pipe.
 */
using System;
using System.Collections.Generic;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.Catchment.DemandReference;
using FOG.Project.FOG4Epanet.Catchment.Construction;
using FOG.Project.FOG4Epanet.Objects.Manhole;
using FOG.Project.FOG4Epanet.Catchment;

namespace FOG.Project.FOG4Epanet
{
	/// <summary>
	/// The three change flags below are raised in SetValueNoValidation and cleared only at the end
	/// of Store or Reset; between those points they decide whether connected pipes are stored or
	/// reset along with the manhole.
	/// </summary>
	internal sealed class EpanetManholeObject : FogObject, IEpanetNodeObject
	{
		public bool IsElevationChanged { get; set; }

		public bool IsElevationStatusChanged { get; set; }

		public bool IsIdChanged { get; set; }

		/// <summary>
		/// Re-entrancy guard shared by Store and Reset: while one of them is cascading to pipes,
		/// hydrants and demands, any nested Store or Reset on this object returns at once instead
		/// of repeating the cascade.
		/// </summary>
		private bool m_saving;

		/// <summary>
		/// Both helpers keep a back-reference to this object and are built last in the constructor,
		/// after every property they read has been registered.
		/// </summary>
		private readonly HydrantsStrategy m_hydrantsStrategy;
		private readonly DemandStrategy m_demandStrategy;

		public EpanetManholeObject(string parentGroup, ESRI.ArcGIS.Geodatabase.IFeature feature,
		                           IFogObjectGroup objectGroup, ICalveNia project)
			: base(parentGroup, feature, objectGroup, project)
		{
			// The property types declared here are what later casts rely on, e.g. ELEVATION is
			// Double so SetValueNoValidation can unbox it with (double), and MANHOLE_ID is Text so
			// it can be cast to string when matched against pipe ends.
			AddProperty(new InternalProperty(StructureConstants.Manholes.MANHOLE_ID,
			                                 FogObjectPropertyType.Text));
			AddProperty(new InternalProperty(StructureConstants.Manholes.X_COORD,
			                                 FogObjectPropertyType.Double));
			AddProperty(new InternalProperty(StructureConstants.Manholes.Y_COORD,
			                                 FogObjectPropertyType.Double));
			AddProperty(new InternalProperty(StructureConstants.Manholes.TOP_LEVEL,
			                                 FogObjectPropertyType.Double));
			AddProperty(new InternalProperty(StructureConstants.Manholes.TOP_STATUS,
			                                 FogObjectPropertyType.Short));
			AddProperty(new InternalProperty(StructureConstants.Manholes.BOTTOM_LEVEL,
			                                 FogObjectPropertyType.Double));
			AddProperty(new InternalProperty(StructureConstants.Manholes.BOTTOM_STATUS,
			                                 FogObjectPropertyType.Short));
			AddProperty(new InternalProperty(EpanetStructureConstants.Manholes.COMMENT,
			                                 FogObjectPropertyType.Text));
			AddProperty(new InternalProperty(EpanetStructureConstants.Manholes.TAG,
			                                 FogObjectPropertyType.Text));
			AddProperty(new InternalProperty(EpanetStructureConstants.Manholes.TYPE,
			                                 FogObjectPropertyType.Short));
			AddProperty(new InternalProperty(EpanetStructureConstants.Manholes.ELEVATION,
			                                 FogObjectPropertyType.Double));
			AddProperty(new InternalProperty(EpanetStructureConstants.Manholes.ELEVATION_STATUS,
			                                 FogObjectPropertyType.Short));
			AddProperty(new InternalProperty(EpanetStructureConstants.Manholes.CATCHMENT_ID,
			                                 FogObjectPropertyType.Text));
			AddProperty(new InternalProperty(EpanetStructureConstants.Manholes.PRESSURE_ZONE,
			                                 FogObjectPropertyType.Text));
			AddProperty(new InternalProperty(EpanetStructureConstants.Manholes.SUPPLY_LEVEL,
			                                 FogObjectPropertyType.Double));
			AddProperty(new InternalProperty(EpanetStructureConstants.Manholes.EMITTER_COEFF,
			                                 FogObjectPropertyType.Double));
			AddProperty(new InternalProperty(EpanetStructureConstants.Manholes.INITIAL_QUALITY,
			                                 FogObjectPropertyType.Double));
			AddProperty(new InternalProperty(EpanetStructureConstants.Manholes.INITIAL_SOURCE_QUALITY,
			                                 FogObjectPropertyType.Double));
			AddProperty(new InternalProperty(EpanetStructureConstants.Manholes.DEMAND_ALLOWED,
			                                 FogObjectPropertyType.Bool));
			AddProperty(new InternalProperty(EpanetStructureConstants.Manholes.DEMAND_FACTOR,
			                                 FogObjectPropertyType.Double));
			AddProperty(new InternalProperty(EpanetStructureConstants.Manholes.LOCK_DEMAND_ZONE,
			                                 FogObjectPropertyType.Bool));
			AddProperty(new InternalProperty(EpanetStructureConstants.Manholes.DATA_ORIGIN_SOURCE,
			                                 FogObjectPropertyType.Short));
			AddProperty(new InternalProperty(EpanetStructureConstants.Manholes.IS_MANHOLE,
			                                 FogObjectPropertyType.Bool));
			AddProperty(new InternalProperty(EpanetStructureConstants.Manholes.CALIBRATION_PRESSURE,
			                                 FogObjectPropertyType.Text));
			AddProperty(new InternalProperty(EpanetStructureConstants.Manholes.CALIBRATION_SUPPLY_PRESSURE,
			                                 FogObjectPropertyType.Text));
			AddProperty(new InternalProperty(EpanetStructureConstants.Manholes.CALIBRATION_HEAD,
			                                 FogObjectPropertyType.Text));
			AddProperty(new InternalProperty(EpanetStructureConstants.Manholes.CALIBRATION_DEMAND,
			                                 FogObjectPropertyType.Text));
			AddProperty(new InternalProperty(EpanetStructureConstants.Manholes.CALIBRATION_QUALITY,
			                                 FogObjectPropertyType.Text));

			//external properties
			AddProperty(new ExternalProperty("HydrantComment", FogObjectPropertyType.Text,
			                                 EpanetStructureConstants.Hydrants.ELEMENT_NAME,
			                                 EpanetStructureConstants.Hydrants.COMMENT));
			AddProperty(new ExternalProperty("HydrantStatus", FogObjectPropertyType.Bool,
			                                 EpanetStructureConstants.Hydrants.ELEMENT_NAME,
			                                 EpanetStructureConstants.Hydrants.STATUS));
			AddProperty(new ExternalProperty("HydrantType", FogObjectPropertyType.Short,
			                                 EpanetStructureConstants.Hydrants.ELEMENT_NAME,
			                                 EpanetStructureConstants.Hydrants.TYPE));
			AddProperty(new ExternalProperty("HydrantEmitterCoeff", FogObjectPropertyType.Double,
			                                 EpanetStructureConstants.Hydrants.ELEMENT_NAME,
			                                 EpanetStructureConstants.Hydrants.EMITTER_COEFF));
			AddProperty(new ExternalProperty("HydrantFireFlow", FogObjectPropertyType.Double,
			                                 EpanetStructureConstants.Hydrants.ELEMENT_NAME,
			                                 EpanetStructureConstants.Hydrants.FIRE_FLOW));
			// The pattern property is a List whose choices come from the time series ID column, so
			// its lookup table must be attached before AddProperty, which is why it is built in a
			// separate variable.
			ExternalProperty extProp = new ExternalProperty("HydrantPatternID", FogObjectPropertyType.List,
			                                                EpanetStructureConstants.Hydrants.ELEMENT_NAME,
			                                                EpanetStructureConstants.Hydrants.PATTERN_ID);
			extProp.LookupTable =
				new PropertyLookupTable(StructureConstants.TimeSeries.ELEMENT_NAME,
				                        StructureConstants.TimeSeries.TIME_SERIES_ID);
			AddProperty(extProp);
			AddProperty(new ExternalProperty("HydrantLossCoefficient", FogObjectPropertyType.Double,
			                                 EpanetStructureConstants.Hydrants.ELEMENT_NAME,
			                                 EpanetStructureConstants.Hydrants.LOSS_COEFF));
			AddProperty(new ExternalProperty("HydrantPipeLenght", FogObjectPropertyType.Double,
			                                 EpanetStructureConstants.Hydrants.ELEMENT_NAME,
			                                 EpanetStructureConstants.Hydrants.PIPE_LENGTH));
			AddProperty(new ExternalProperty("HydrantPipeDiameter", FogObjectPropertyType.Double,
			                                 EpanetStructureConstants.Hydrants.ELEMENT_NAME,
			                                 EpanetStructureConstants.Hydrants.PIPE_DIAMETER));
			AddProperty(new ExternalProperty("HydrantPipeRoughness", FogObjectPropertyType.Double,
			                                 EpanetStructureConstants.Hydrants.ELEMENT_NAME,
			                                 EpanetStructureConstants.Hydrants.PIPE_ROUGHNESS));
			AddProperty(new ExternalProperty("HydrantSupplyLevel", FogObjectPropertyType.Double,
			                                 EpanetStructureConstants.Hydrants.ELEMENT_NAME,
			                                 EpanetStructureConstants.Hydrants.SUPPLY_LEVEL));
			AddProperty(new ExternalProperty("HydrantDataOriginSource", FogObjectPropertyType.Short,
			                                 EpanetStructureConstants.Hydrants.ELEMENT_NAME,
			                                 EpanetStructureConstants.Hydrants.DATA_ORIGIN_SOURCE));
			// Runs only after every internal and external property has been added; the strategies
			// are created afterwards.
			InitReplacingNulls();
			m_hydrantsStrategy = new HydrantsStrategy(this);
			m_demandStrategy = new DemandStrategy(this);
		}

		public void LocateHydrantLinks()
		{
			m_hydrantsStrategy.LocateHydrantLinks();
		}

		protected override IFogObjectControl InstantiateControl()
		{
			return new EpanetManholeControl(this, Group.GroupName, Group.GroupFactory);
		}

		/// <summary>
		/// Pipes are reset before the change flags are cleared because ResetAssociatedPipes reads
		/// them; the demand cache is dropped before base.Reset, so the next access reloads rows
		/// from the catchment engine.
		/// </summary>
		public override void Reset()
		{
			if (m_saving)
				return;
			m_saving = true;
			ResetAssociatedPipes();
			m_hydrantsStrategy.ResetAssociatedHydrants();
			m_demandStrategy.Reset();
			base.Reset();
			IsElevationChanged = false;
			IsElevationStatusChanged = false;
			IsIdChanged = false;
			m_saving = false;
		}

		/// <summary>
		/// Only an ID or elevation change touches pipes, since those are the values pushed to pipe
		/// ends; any error is shown in a message box and swallowed so the rest of Reset still runs.
		/// </summary>
		private void ResetAssociatedPipes()
		{
			try
			{
				if (IsIdChanged || IsElevationChanged || IsElevationStatusChanged)
				{
					IList<IFogObject> pipes = GetAssociatedObjects(StructureConstants.Pipes.ELEMENT_NAME);
					foreach (IFogObject pipe in pipes)
					{
						pipe.Group.ResetObject(pipe);
					}
				}
			}
			catch (Exception e)
			{
				CommonUtils.ShowErrorMessage(null, e.ToString());
			}
		}

		/// <summary>
		/// When a save is already in progress this returns true without doing anything. m_saving is
		/// cleared in the finally block even if a step throws, while the change flags are cleared
		/// only when every step completes.
		/// </summary>
		public override bool Store()
		{
			if (m_saving)
				return m_saving;
			try
			{
				m_saving = true;
				StoreAssociatedPipes();
				m_hydrantsStrategy.StoreAssociatedHydrants();
				m_demandStrategy.StoreDemands();

				//if demand is not allowed
				if (!Convert.ToBoolean(GetValue(EpanetStructureConstants.Manholes.DEMAND_ALLOWED)))
				{
					InitDemandControls();
				}
				base.Store();
				try
				{
					//Try to calculate
					((EpanetCatchmentEngine) Structure.Catchment).CalculateCatchment((string) GetValue(EpanetStructureConstants.Manholes.
						CATCHMENT_ID));
				}
				catch
				{
				}
				IsElevationChanged = false;
				IsElevationStatusChanged = false;
				IsIdChanged = false;
			}
			finally
			{
				m_saving = false;
			}
			// Runs after the finally block, so m_saving is already false if the refresh leads back
			// into this object.
			Structure[EpanetStructureConstants.DemandNodeTable.ELEMENT_NAME].Refresh();
			return true;
		}

		/// <summary>
		/// Mirrors ResetAssociatedPipes: connected pipes are stored only when the ID or elevation
		/// changed, and errors are shown and swallowed.
		/// </summary>
		private void StoreAssociatedPipes()
		{
			try
			{
				if (IsIdChanged || IsElevationChanged || IsElevationStatusChanged)
				{
					IList<IFogObject> pipes = GetAssociatedObjects(StructureConstants.Pipes.ELEMENT_NAME);
					foreach (IFogObject pipe in pipes)
					{
						pipe.Group.StoreObject(pipe);
					}
				}
			}
			catch (Exception e)
			{
				CommonUtils.ShowErrorMessage(null, e.ToString());
			}
		}

		#region Value setting

		/// <summary>
		/// An equal value returns early, so no flag is raised and no pipe, bottom-level or demand
		/// update happens. The flags must be computed before base.SetValueNoValidation, because
		/// afterwards GetValue already returns the new value.
		/// </summary>
		public override void SetValueNoValidation(string sName, object value)
		{
			if (CommonUtils.AreObjectsEqual(GetValue(sName), value))
				return;
			//Before setting new value we detect if it was changed or not
			if (sName == StructureConstants.Manholes.MANHOLE_ID)
			{
				if (Convert.ToString(value) != Convert.ToString(GetValue(sName)))
					IsIdChanged = true;
			}
			else if (sName == EpanetStructureConstants.Manholes.ELEVATION)
			{
				if (Convert.ToDouble(value) != Convert.ToDouble(GetValue(sName)))
					IsElevationChanged = true;
			}
			else if (sName == EpanetStructureConstants.Manholes.ELEVATION_STATUS)
			{
				if (Convert.ToDouble(value) != Convert.ToDouble(GetValue(sName)))
					IsElevationStatusChanged = true;
			}

			base.SetValueNoValidation(sName, value);
			// Changing the catchment rewrites the zone of every demand row; this loads the rows
			// from the catchment engine if they were not cached yet.
			if (sName == EpanetStructureConstants.Manholes.CATCHMENT_ID)
			{
				m_demandStrategy.UpdateDemandZoneValues((string)value);
			}
			else if (sName == EpanetStructureConstants.Manholes.ELEVATION || sName == EpanetStructureConstants.Manholes.ELEVATION_STATUS)
			{
				//need to update bottom elevation
				double maxDiameter = UpdatePipeElevation(sName, value);
				if (sName == EpanetStructureConstants.Manholes.ELEVATION)
				{
					object elevation = GetValue(EpanetStructureConstants.Manholes.ELEVATION);
					if (elevation != null  && !Double.IsNaN(maxDiameter))
					{						
						// Example: elevation 100.0 with a widest inner diameter of 300 gives a
						// bottom level of 100.0 - 300/1000 = 99.7, with an Absolute status.
						SetValue(StructureConstants.Manholes.BOTTOM_LEVEL, (double) elevation - (maxDiameter/1000.0));
						SetValue(StructureConstants.Manholes.BOTTOM_STATUS, (short) fogMeasurementTypes.Absolute);
					}
					else
					{
						// Reached when the elevation is now null or no connected pipe has an inner
						// diameter (NaN); the bottom level is cleared and marked Undefined.
						SetValue(StructureConstants.Manholes.BOTTOM_LEVEL, null);
						SetValue(StructureConstants.Manholes.BOTTOM_STATUS, (short)fogMeasurementTypes.Undefined);
					}
				}
			}
		}

		/// <summary>
		/// Walks every connected pipe once. It keeps the largest non-null INNER_DIAMETER and writes
		/// the new value to whichever pipe end carries this manhole's ID. The FROM end is checked
		/// first, so a pipe with this ID at both ends only gets its FROM end updated. Example:
		/// diameters 200, null and 315 give 315; with no pipes, or all diameters null, the result
		/// stays NaN.
		/// </summary>
		private double UpdatePipeElevation(string propertyName, object value)
		{
			double maxInnerDiameter = Double.NaN;
			IList<IFogObject> objectsAssociated = GetAssociatedObjects(StructureConstants.Pipes.ELEMENT_NAME);
			foreach (IFogObject objectAssociated in objectsAssociated)
			{
				object diameter = ((IFOGDynamicObject) objectAssociated).
					GetValue(EpanetStructureConstants.Pipes.INNER_DIAMETER);
				if(diameter!=null)
				{
					if (Double.IsNaN(maxInnerDiameter) || maxInnerDiameter < (double) diameter)
					{
						maxInnerDiameter = (double) diameter;
					}
				}

				// Read after the base setter has run, so it is the manhole's current ID; string ==
				// compares values, and a pipe matching neither end only contributes its diameter.
				string manholeId = (string) GetValue(StructureConstants.Manholes.MANHOLE_ID);
				if (manholeId ==
				    (string) ((IFOGDynamicObject) objectAssociated).GetValue(StructureConstants.Pipes.FROM_MANHOLE_ID))
				{
					if (propertyName == EpanetStructureConstants.Manholes.ELEVATION)
					{
						((IFOGDynamicObject) objectAssociated).SetValue(StructureConstants.Pipes.FROM_LEVEL, value);
					}
					else if (propertyName == EpanetStructureConstants.Manholes.ELEVATION_STATUS)
					{
						((IFOGDynamicObject) objectAssociated).SetValue(StructureConstants.Pipes.FROM_STATUS, value);
					}
				}
				else if (manholeId ==
				         (string) ((IFOGDynamicObject) objectAssociated).GetValue(StructureConstants.Pipes.TO_MANHOLE_ID))
				{
					if (propertyName == EpanetStructureConstants.Manholes.ELEVATION)
					{
						((IFOGDynamicObject) objectAssociated).SetValue(StructureConstants.Pipes.TO_LEVEL, value);
					}
					else if (propertyName == EpanetStructureConstants.Manholes.ELEVATION_STATUS)
					{
						((IFOGDynamicObject) objectAssociated).SetValue(StructureConstants.Pipes.TO_STATUS, value);
					}
				}
			}
			return maxInnerDiameter;
		}

		#endregion

		/// <summary>
		/// m_controls is null until a control has been created. A control that cannot be cast to
		/// EpanetManholeControl, or whose re-initialisation throws, is skipped silently.
		/// </summary>
		private void InitDemandControls()
		{
			if (m_controls == null)
				return;
			foreach (System.Windows.Forms.Control cotrol in m_controls)
			{
				try
				{
					((EpanetManholeControl) cotrol).InitDemandControls();
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Returns only hydrants in New or Proposed status, found by association or by sharing the
		/// manhole's ID.
		/// </summary>
		public static IList<IFogObject> GetAssociatedHydrants(IFogObject manhole)
		{
			return HydrantsStrategy.GetHidrantsAssociatedWithManhole(manhole);
		}

		public void CreateHydrant()
		{
			m_hydrantsStrategy.CreateHydrant();
		}

		/// <summary>
		/// The pre-conversion state is saved before dialogs owning this object are closed; the
		/// converted object's info dialog is then shown without blocking.
		/// </summary>
		public void ConvertTo(string groupName)
		{
			EpanetManholeConversionStrategy conversionStrategy = new EpanetManholeConversionStrategy
			{Source = this, TargetGroupName = groupName};
			conversionStrategy.SavePreConversionState();
			CloseAllDialogsOwningObject();
			IFogObject newObject = conversionStrategy.Convert();
			newObject.ShowNotModalInfoDialog();
		}

		/// <summary>
		/// Lazily loaded and cached; edits to the returned list are written back only on Store.
		/// </summary>
		public IList<EpanetDemandNodeTableRow> DemandNodeTableRows
		{
			get { return m_demandStrategy.DemandNodeTableRows; }
		}

		public EpanetDemandNodeTableRow AddDemandTableRow()
		{
			return m_demandStrategy.AddDemandTableRow();
		}

		public void DeleteDemandTableRow(EpanetDemandNodeTableRow demandRow)
		{
			m_demandStrategy.DeleteDemandTableRow(demandRow);
		}

		/// <summary>
		/// A hydrant belongs to a manhole either by association or by having the same ID. External
		/// properties whose source group is the hydrant group are the manhole-side copies of that
		/// hydrant's fields.
		/// </summary>
		private class HydrantsStrategy
		{
			private readonly EpanetManholeObject m_parent;

			public HydrantsStrategy(EpanetManholeObject parent)
			{
				m_parent = parent;
			}

			/// <summary>
			/// Finds the hydrant whose ID equals the manhole's; when one exists, each external
			/// property sourced from its group is refreshed with the hydrant's value through
			/// OnObjectValueChanged. With no hydrant, nothing changes.
			/// </summary>
			public void LocateHydrantLinks()
			{
				IFogObjectGroup hydrantGroup = m_parent.Group.GroupFactory.GetGroup(
					EpanetStructureConstants.Hydrants.ELEMENT_NAME);
				IFogObject hydrant = hydrantGroup.GetObject(m_parent.ID);
				if (hydrant != null)
				{
					foreach (IObjectProperty property in m_parent.ExternallyInitializedProperties)
					{
						IExternalPropertyValueSource source = (IExternalPropertyValueSource) property.ValueSource;
						string groupName = source.GroupName;
						if (hydrant.Group.GroupName == groupName)
						{
							m_parent.OnObjectValueChanged(property.Name,
							                              ((IFOGDynamicObject) hydrant).
							                              	GetValue(source.PropertyName));
						}
					}
				}
			}

			/// <summary>
			/// Hydrants that are not New or Proposed are reset through their own group. The last
			/// New or Proposed one found is kept instead and used to refresh the manhole's external
			/// properties; when there is none, null is passed.
			/// </summary>
			public void ResetAssociatedHydrants()
			{
				IList<IFogObject> hydrants = GetAllAssociatedHydrants(m_parent);
				//process only changed
				IFogObject changedHydrant = null;
				foreach (IFogObject hydrant in hydrants)
				{
					if (hydrant.Status == FogObjectStatus.New || hydrant.Status == FogObjectStatus.Proposed)
					{
						changedHydrant = hydrant;
					}
					else
					{
						hydrant.Group.ResetObject(hydrant);
					}
				}
				m_parent.UpdateExternalPropertiesByObject(changedHydrant);
			}

			/// <summary>
			/// Existing hydrants are stored as they are. The single pending (New or Proposed)
			/// hydrant first receives the manhole's external property values, so edits made on the
			/// manhole reach it, and is then stored.
			/// </summary>
			public void StoreAssociatedHydrants()
			{
				IList<IFogObject> hydrants = GetAllAssociatedHydrants(m_parent);
				IFogObject changedHydrant = null;
				foreach (IFogObject hydrant in hydrants)
				{
					if (hydrant.Status == FogObjectStatus.New || hydrant.Status == FogObjectStatus.Proposed)
					{
						changedHydrant = hydrant;
					}
					else
					{
						hydrant.Group.StoreObject(hydrant);
					}
				}
				if (changedHydrant != null)
				{
					foreach (IObjectProperty property in m_parent.ExternallyInitializedProperties)
					{
						IExternalPropertyValueSource extPropertySource = (IExternalPropertyValueSource) property.ValueSource;
						if (extPropertySource.GroupName == EpanetStructureConstants.Hydrants.ELEMENT_NAME)
						{
							((IFOGDynamicObject) changedHydrant).SetValue(extPropertySource.PropertyName, property.Value);
						}
					}
					changedHydrant.Group.StoreObject(changedHydrant);
				}
			}

			/// <summary>
			/// Starts from the hydrants associated with the manhole, then adds any New hydrant in
			/// the hydrant group whose non-null ID equals the manhole's ID and is not already
			/// listed; the list can therefore hold a hydrant that is not yet linked.
			/// </summary>
			public static IList<IFogObject> GetAllAssociatedHydrants(IFogObject manhole)
			{
				IList<IFogObject> hydrants = manhole.GetAssociatedObjects(EpanetStructureConstants.Hydrants.ELEMENT_NAME);
				IFogObjectGroup hydrantGroup = manhole.Group.GroupFactory.
					GetGroup(EpanetStructureConstants.Hydrants.ELEMENT_NAME);
				//now all hydrants that might be not assigned to connection point
				foreach (IFogObject hydrant in hydrantGroup.GetObjects(FogObjectStatus.New))
				{
					if (hydrant.ID != null && hydrant.ID == manhole.ID)
					{
						if (!hydrants.Contains(hydrant))
						{
							hydrants.Add(hydrant);
						}
					}
				}

				return hydrants;
			}

			/// <summary>
			/// Filters the full set down to New or Proposed hydrants, returned in a new list.
			/// </summary>
			public static IList<IFogObject> GetHidrantsAssociatedWithManhole(IFogObject manhole)
			{
				IList<IFogObject> hydrants = GetAllAssociatedHydrants(manhole);
				List<IFogObject> validHydrans = new List<IFogObject>();
				foreach (IFogObject hydrant in hydrants)
				{
					if (hydrant.Status == FogObjectStatus.New ||
						hydrant.Status == FogObjectStatus.Proposed)
					{
						validHydrans.Add(hydrant);
					}
				}
				return validHydrans;
			}

			/// <summary>
			/// Does nothing if a New or Proposed hydrant already exists. Otherwise it creates one
			/// as a dependent of the manhole and copies that hydrant's field values into the
			/// manhole's external properties. If creation returned null, each property gets its
			/// default value instead.
			/// </summary>
			public void CreateHydrant()
			{
				if (GetHidrantsAssociatedWithManhole(m_parent).Count == 0)
				{
					IFogObjectGroup hydrantGroup = m_parent.Group.GroupFactory.GetGroup(
						EpanetStructureConstants.Hydrants.ELEMENT_NAME);
					//Pass connection point as dependent parent
					IFogObject hydrant = hydrantGroup.CreateNewDependentObject(m_parent);
					//and then assign valid values to manholes values
					foreach (IObjectProperty property in m_parent.ExternallyInitializedProperties)
					{
						IExternalPropertyValueSource propertySource = (IExternalPropertyValueSource) property.ValueSource;
						if (propertySource.GroupName == EpanetStructureConstants.Hydrants.ELEMENT_NAME)
							m_parent.SetValue(property.Name,
							                  hydrant == null
							                  	? property.DefaultValue
							                  	: ((IFOGDynamicObject) hydrant).GetValue(propertySource.PropertyName));
					}
				}
			}
		}

		/// <summary>
		/// Caches the manhole's demand rows loaded from the catchment engine. The cache is dropped
		/// after StoreDemands and on Reset, so the next access reloads saved data.
		/// </summary>
		private class DemandStrategy
		{
			private readonly EpanetManholeObject m_parent;

			public DemandStrategy(EpanetManholeObject parent)
			{
				m_parent = parent;
			}

			private string ID
			{
				get { return m_parent.ID; }
			}

			private IFogStructure Structure
			{
				get { return m_parent.Project.Structure; }
			}

			/// <summary>
			/// Redraws the element's feature layer on the default map so a created or deleted
			/// connection point becomes visible.
			/// </summary>
			private void RefreshLayer(IFogElement element)
			{
				m_parent.m_appContext.DefaultMapContext.Refresh(element.ESRIFeatureLayer);
			}

			private IList<EpanetDemandNodeTableRow> m_demandRows;

			public IList<EpanetDemandNodeTableRow> DemandNodeTableRows
			{
				get
				{
					if (m_demandRows != null)
						return m_demandRows;
					//ReloadData
					m_demandRows = LoadDemandNodeTableRows();
					return m_demandRows;
				}
			}

			/// <summary>
			/// True only once the rows have been loaded; lets StoreDemandNodeTableRows skip writing
			/// when nothing was read or edited.
			/// </summary>
			public bool AreDemandRowsDefined
			{
				get { return m_demandRows != null; }
			}

			private IList<EpanetDemandNodeTableRow> LoadDemandNodeTableRows()
			{
				return ((EpanetCatchmentEngine) Structure.Catchment).LoadDemandNodeTableRows(ID);
			}

			/// <summary>
			/// Rows are written before the connection point is created or removed, and the cache is
			/// dropped last so later reads come from storage.
			/// </summary>
			public void StoreDemands()
			{
				StoreDemandNodeTableRows();
				StoreDemandNode();
				Reset();
			}

			/// <summary>
			/// With demand allowed, the cached rows are saved under this manhole's ID; otherwise
			/// all stored rows for the ID are cleared.
			/// </summary>
			private void StoreDemandNodeTableRows()
			{
				if (!AreDemandRowsDefined)
					return;
				if (Convert.ToBoolean(m_parent.GetValue(EpanetStructureConstants.Manholes.DEMAND_ALLOWED)))
				{
					((EpanetCatchmentEngine) Structure.Catchment).SaveDemandNodeTableRows(ID, DemandNodeTableRows);
				}
				else
				{
					((EpanetCatchmentEngine) Structure.Catchment).ClearDemandNodeTableRows(ID);
				}
			}

			/// <summary>
			/// Builds a where clause matching the connection-point ID field to this manhole's ID,
			/// doubling single quotes (A'1 becomes 'A''1') and using '' for a null ID. With demand
			/// allowed, a connection point is created at the manhole's geometry only when none
			/// matches. Otherwise the first matching feature is looked up and deleted. The filter
			/// is released at the end.
			/// </summary>
			private void StoreDemandNode()
			{
				IFogElement connectionPoints = Structure[StructureConstants.ConnectionPoints.ELEMENT_NAME];
				EpanetConnectionPointConstructionParameters parameters = new EpanetConnectionPointConstructionParameters
				{NeedCustomize = false};
				//Create query filter
				ESRI.ArcGIS.Geodatabase.IQueryFilter filter = GdbUtils.CreateQueryFilter(string.Empty,
				                                                                         string.Format("{0}='{1}'",
				                                                                                       connectionPoints.
				                                                                                       	Fields.
				                                                                                       	FindESRIName(
				                                                                                       		StructureConstants
				                                                                                       			.
				                                                                                       			ConnectionPoints
				                                                                                       			.
				                                                                                       			CONNECTION_POINT_ID),
				                                                                                       	(ID ?? string.Empty).Replace("'", "''")));
				if (Convert.ToBoolean(m_parent.GetValue(EpanetStructureConstants.Manholes.DEMAND_ALLOWED)))
				{
					bool hasConnectionPoint = GdbUtils.HasFeatures(connectionPoints.ESRIFeatureClass, filter);
					//create connection point
					if (!hasConnectionPoint)
					{
						Structure.Catchment.CreateConnectionPoint(m_parent.Geometry, ID, parameters);
						RefreshLayer(connectionPoints);
					}
				}
				else
				{
					IFOGObjectName connectionPointName = null;
					using (FOGCursor cursor = FOGCursor.MakeSearchCursor(connectionPoints.ESRIFeatureClass, filter, true))
					{
						if (cursor.GetNext())
						{
							connectionPointName = connectionPoints.FogObjectGroup.CreateObjectName(ID, cursor.CurrentRow.OID);
						}
					}
					//delete it
					if (connectionPointName != null)
					{
						var connectionPointNames = new FogGroupObjectNamesList();
						connectionPointNames.Add(connectionPointName);
						Structure.Catchment.DeleteConnectionPoints(connectionPointNames);
						RefreshLayer(connectionPoints);
					}
				}
				CommonUtils.ReleaseComObject(filter);
			}

			/// <summary>
			/// The new row has OID -1, coefficient 1.0 and demand 0.0, and takes its zone from the
			/// current CATCHMENT_ID. It is appended to the cached list (loading it first if needed)
			/// and persisted only by StoreDemandNodeTableRows.
			/// </summary>
			public EpanetDemandNodeTableRow AddDemandTableRow()
			{
				EpanetDemandNodeTableRow newDemand = new EpanetDemandNodeTableRow
				{
					OID = -1,
					DemandCoefficient = 1.0,
					Demand = 0.0,
					DemandZoneID = (string) m_parent.GetValue(EpanetStructureConstants.Manholes.CATCHMENT_ID)
				};
				DemandNodeTableRows.Add(newDemand);
				return newDemand;
			}

			public void DeleteDemandTableRow(EpanetDemandNodeTableRow demandRow)
			{
				DemandNodeTableRows.Remove(demandRow);
			}

			public void Reset()
			{
				m_demandRows = null;
			}

			/// <summary>
			/// Going through the getter loads the rows if they are not cached. Only rows whose zone
			/// differs are updated and marked Changed, so rows already in the new zone are left
			/// unmarked.
			/// </summary>
			public void UpdateDemandZoneValues(string value)
			{
				if (DemandNodeTableRows != null)
				{
					foreach (EpanetDemandNodeTableRow demandRow in DemandNodeTableRows)
					{
						if (demandRow.DemandZoneID != value)
						{
							demandRow.DemandZoneID = value;
							demandRow.Changed = true;
						}
					}
				}
			}
		}
	}
}
