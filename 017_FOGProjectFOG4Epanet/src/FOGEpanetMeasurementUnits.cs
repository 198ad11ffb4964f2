using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using ESRI.ArcGIS.Geodatabase;

using FOG.Common;
using FOG.Interfaces;

namespace FOG.Project.FOG4Epanet
{
	/// <summary>
	/// Class to define the measurement units (and constituent unit types) available for FOG-Epanet features, coordinates, calculations, etc.
	/// </summary>
	internal sealed class FOGEpanetMeasurementUnits : IMeasurementUnitsSettings
	{
		public const string Concentration = "Concentration";
		public const string Demand = "Demand";
		public const string PipeDiameter = "Diameter (Pipes)";
		public const string TankDiameter = "Diameter (Tanks)";
		public const string Efficiency = "Efficiency";
		public const string Elevation = "Elevation";
		public const string EmitterCoefficient = "Emitter Coeff.";
		public const string Energy = "Energy";
		public const string Flow = "Flow";
		public const string FrictionFactor = "Friction Factor";
		public const string Head = "Head";
		public const string Length = "Length";
		public const string MinorLossCoeff = "Minor Loss Coeff.";
		public const string Power = "Power";
		public const string Pressure = "Pressure";
		public const string Headloss = "Headloss";
		public const string BulkReactionCoeff = "Reaction Coeff. (Bulk)";
		public const string WallReactionCoeff = "Reaction Coeff. (Wall)";
		public const string RoughnessCoeff = "Roughness Coeff.";
		public const string SourceMassInjection = "Source Mass Injection";
		public const string Velocity = "Velocity";
		public const string Volume = "Volume";
		public const string WaterAge = "Water Age";

		/// <summary>
		/// Structure to hold info pertaining to measurement units for FOG-Epanet
		/// </summary>
		[DebuggerDisplay("Unit: {LongName} ({ShortName})")]
		private sealed class UnitInfo
		{
			/// <summary>
			/// Enum indicating which type we are interested in
			/// </summary>
			public enum fogEpanetAlternativeUnitType
			{
				SIMetric,
				USCustomary,
			}

			/// <summary>
			/// Public readonly shared memeber //Will save on memory vs. creating new objects
			/// </summary>
			public static readonly UnitInfo Empty = new UnitInfo(string.Empty, string.Empty);

			/// <summary>
			/// Gets whether or not this UnitInfo is considered unitless
			/// </summary>
			public bool IsUnitless
			{
				// A unit counts as unitless only when its own names and every SI or US child it
				// has are empty; a null child is left out of the check rather than read.
				get
				{
					//Check special cases (they differ how unitless is defined)
					if (this.SIMetric == null && this.USCustomary == null)
					{
						return string.IsNullOrEmpty(this.ShortName) && string.IsNullOrEmpty(this.LongName);
					}
					else if (this.SIMetric == null)
					{
						return this.USCustomary.IsUnitless && string.IsNullOrEmpty(this.ShortName) && string.IsNullOrEmpty(this.LongName);
					}
					else if (this.USCustomary == null)
					{
						return this.SIMetric.IsUnitless && string.IsNullOrEmpty(this.ShortName) && string.IsNullOrEmpty(this.LongName);
					}
					else //Default style
					{
						return this.SIMetric.IsUnitless && this.USCustomary.IsUnitless && string.IsNullOrEmpty(this.ShortName) && string.IsNullOrEmpty(this.LongName);
					}
				}
			}

			/// <summary>
			/// Gets the list of alternative <see cref="UnitInfo"/> objects, if any exist for this UnitInfo instance - can be null
			/// </summary>
			public List<UnitInfo> Alternatives { get; private set; }

			/// <summary>
			/// Gets whether a list of <see cref="UnitInfo"/> objects have been assigned to this instances
			/// <para><see cref="Alternatives"/> - the list of alternatives should have atleast 1 element</para>
			/// </summary>
			public bool HasAlternative
			{
				get
				{
					return this.Alternatives != null && this.Alternatives.Count > 0;
				}
			}

			/// <summary>
			/// Gets or sets the SI Metric unit
			/// </summary>
			public UnitInfo SIMetric { get; private set; }

			/// <summary>
			/// Gets or sets the US Customary unit
			/// </summary>
			public UnitInfo USCustomary { get; private set; }

			/// <summary>
			/// Gets or sets the unit short name
			/// </summary>
			public string ShortName { get; private set; }

			/// <summary>
			/// Gets or sets the unit long name
			/// </summary>
			public string LongName { get; private set; }

			/// <summary>
			/// Initializes a new standard <see cref="UnitInfo"/> instance
			/// </summary>
			/// <param name="siShortName">The SI Metric unit short name</param>
			/// <param name="siLongName">The SI Metric unit long name</param>
			/// <param name="usShortName">The US Customary unit short name</param>
			/// <param name="usLongName">The US Customary unit long name</param>
			public UnitInfo(string siShortName, string siLongName, string usShortName, string usLongName)
			{
				this.SIMetric = new UnitInfo(siShortName, siLongName);
				this.USCustomary = new UnitInfo(usShortName, usLongName);
				
				// The SI names double as the default names, so a caller that skips the SI/US
				// choice gets SI.
				this.ShortName = siShortName;
				this.LongName = siLongName;
			}

			/// <summary>
			/// Initializes a new alternative <see cref="UnitInfo"/> instance with a default set of alternative units
			/// <para>The first element of <paramref name="altUnitInfo"/> will be used for the default long and short names</para>
			/// </summary>
			/// <param name="altUnitInfo">An array of alternative <see cref="UnitInfo"/> objects</param>
			public UnitInfo(params UnitInfo[] altUnitInfo)
			{
				// Called with no arguments, every property stays null, and IsUnitless then depends
				// only on the null names.
				if (altUnitInfo != null && altUnitInfo.Length > 0)
				{
					// The first alternative supplies the default names, so the order of the
					// arguments decides what a caller sees when no flow code matches.
					UnitInfo defaultInfo = altUnitInfo[0];
					
					// This dereferences SIMetric and USCustomary of the first alternative, so that
					// alternative must be built with the four-name constructor.
					this.SIMetric = new UnitInfo(defaultInfo.SIMetric.ShortName, defaultInfo.SIMetric.LongName);
					this.USCustomary = new UnitInfo(defaultInfo.USCustomary.ShortName, defaultInfo.USCustomary.LongName);
					
					this.ShortName = defaultInfo.ShortName;
					this.LongName = defaultInfo.LongName;

					this.Alternatives = new List<UnitInfo>(altUnitInfo);
				}
			}

			/// <summary>
			/// Initializes a new standard, and dimensionless, <see cref="UnitInfo"/> instance
			/// </summary>
			private UnitInfo(string shortName, string longName)
			{
				this.ShortName = shortName;
				this.LongName = longName;

				this.SIMetric = null;
				this.USCustomary = null;
			}

			/// <summary>
			/// Convenience method to get the alternative units (if any) of a given type
			/// </summary>
			/// <param name="type">A <see cref="fogEpanetAlternativeUnitType"/> defining which type of unit to return</param>
			/// <returns>An <see cref="IEnumerable{T}"/> instance containing the alternative units defined for the given <see cref="fogEpanetAlternativeUnitType"/></returns>
			public IEnumerable<UnitInfo> GetAlternativeUnits(fogEpanetAlternativeUnitType type)
			{
				if (this.Alternatives != null)
				{
					foreach (var alt in this.Alternatives)
					{
						switch (type)
						{
							case fogEpanetAlternativeUnitType.SIMetric:
								yield return alt.SIMetric;
								break;
							case fogEpanetAlternativeUnitType.USCustomary:
								yield return alt.USCustomary;
								break;
							default:
								// Unreachable for the two declared members; any other value ends
								// the enumeration at once, even with alternatives left.
								yield break;
						}
					}
				}
			}

			/// <summary>
			/// Returns the <see cref="UnitInfo"/> formatted according to <see cref="FOG.Project.FOG4Epanet.Properties.Resources.UNIT_INFO_TEMPLATE"/> 
			/// </summary>
			public override string ToString()
			{
				// An empty short name is shown as "-" so the template never renders a blank unit.
				return string.Format(Properties.Resources.UNIT_INFO_TEMPLATE, string.IsNullOrEmpty(this.ShortName) ? "-" : this.ShortName, this.LongName);
			}
		}

		/// <summary>
		/// Static readonly dictionary of the <see cref="UnitInfo"/>
		/// </summary>
		static readonly Dictionary<string, UnitInfo> m_units;
		
		//Make sure all vairables can be imported after NOT being defined
		private bool m_isDarcyWeisbachFormula = true;
		private bool m_isMGLMassUnit = true;
		private FOGEpanetFlowUnitsCode m_flowUnitCode = FOGEpanetFlowUnitsCode.LPS;

		readonly ICalveNia m_project;

		///<summary>
		///Static Constructor, initializes the units dictionary
		///</summary>
		static FOGEpanetMeasurementUnits()
		{
			//Create new dictionary with the number of keys
			m_units = new Dictionary<string, UnitInfo>(22);
			
			m_units.Add(FOGEpanetMeasurementUnits.Concentration, new UnitInfo("mg/L", "milligrams/litre", "ug/L", ""));
			m_units.Add(FOGEpanetMeasurementUnits.Demand, new UnitInfo(
				//LPS
				new UnitInfo("LPS", "liters/sec", "CFS", "cubic feet/sec"),
				//LPM
				new UnitInfo("LPM", "liters/min", "GPM", "gallons/min"),
				//MLD
				new UnitInfo("MLD", "megaliters/day", "MGD", "million gallons/day"),
				//CMH
				new UnitInfo("CMH", "cubic meters/hour", "IMGD", "Imperial MGD"),
				//CMD
				new UnitInfo("CMD", "cubic meters/day", "AFD", "acre-feet/day")));
			m_units.Add(FOGEpanetMeasurementUnits.PipeDiameter, new UnitInfo("mm", "millimeters", "in", "inches"));
			m_units.Add(FOGEpanetMeasurementUnits.TankDiameter, new UnitInfo("m", "meters", "ft", "feet"));
			m_units.Add(FOGEpanetMeasurementUnits.Efficiency, new UnitInfo("%", "percent", "%", "percent"));
			m_units.Add(FOGEpanetMeasurementUnits.Elevation, new UnitInfo("m", "meters", "ft", "feet"));
			m_units.Add(FOGEpanetMeasurementUnits.EmitterCoefficient, new UnitInfo(
				//LPS
				new UnitInfo("LPS @ 1 meter drop", "", "CFS @ 1 psi drop", ""),
				//LPM
				new UnitInfo("LPM @ 1 meter drop", "", "GPM @ 1 psi drop", ""),
				//MLD
				new UnitInfo("MLD @ 1 meter drop", "", "MGD @ 1 psi drop", ""),
				//CMH
				new UnitInfo("CMH @ 1 meter drop", "", "IMGD @ 1 psi drop", ""),
				//CMD
				new UnitInfo("CMD @ 1 meter drop", "", "AFD @ 1 psi drop", "")));
			m_units.Add(FOGEpanetMeasurementUnits.Energy, new UnitInfo("kWh", "kilowatt-hours", "kWh", "kilowatt-hours"));
			m_units.Add(FOGEpanetMeasurementUnits.Flow, new UnitInfo(
				//LPS
				new UnitInfo("LPS", "liters/sec", "CFS", "cubic feet/sec"),
				//LPM
				new UnitInfo("LPM", "liters/min", "GPM", "gallons/min"),
				//MLD
				new UnitInfo("MLD", "megaliters/day", "MGD", "million gallons/day"),
				//CMH
				new UnitInfo("CMH", "cubic meters/hour", "IMGD", "Imperial MGD"),
				//CMD
				new UnitInfo("CMD", "cubic meters/day", "AFD", "acre-feet/day")));
			m_units.Add(FOGEpanetMeasurementUnits.FrictionFactor, UnitInfo.Empty);
			m_units.Add(FOGEpanetMeasurementUnits.Head, new UnitInfo("m", "meters", "ft", "feet"));
			m_units.Add(FOGEpanetMeasurementUnits.Length, new UnitInfo("m", "meters", "ft", "feet"));
			m_units.Add(FOGEpanetMeasurementUnits.MinorLossCoeff, UnitInfo.Empty);
			m_units.Add(FOGEpanetMeasurementUnits.Power, new UnitInfo("kW", "kilowatts", "hp", "horsepower"));
			m_units.Add(FOGEpanetMeasurementUnits.Pressure, new UnitInfo(Common.Properties.Resources.UNIT_MWC, "meters water column", "psi", "pounds/square inch"));
			m_units.Add(FOGEpanetMeasurementUnits.Headloss, new UnitInfo(Common.Properties.Resources.UNIT_M_KM, "meters per kilometer", Common.Properties.Resources.UNIT_PROMILLE, "promille"));
			m_units.Add(FOGEpanetMeasurementUnits.BulkReactionCoeff, new UnitInfo("1/day", "1/day (1st-order)", "1/day", "1/day (1st-order)"));
			m_units.Add(FOGEpanetMeasurementUnits.WallReactionCoeff, new UnitInfo("mass/sq-m/day", "mass/sq-m/day (0-order)\r\nmeters/day (1st-order)", "mass/sq-ft/day", "mass/sq-ft/day (0-order)\r\nft/day (1st-order)"));
			m_units.Add(FOGEpanetMeasurementUnits.RoughnessCoeff, new UnitInfo("mm", "millimeters (Darcy-Weisbach)", "mft", "millifeet (Darcy-Weisbach)"));
			m_units.Add(FOGEpanetMeasurementUnits.SourceMassInjection, new UnitInfo("mass/min", "mass/minute", "mass/min", "mass/minute"));
			m_units.Add(FOGEpanetMeasurementUnits.Velocity, new UnitInfo("m/s", "meters/sec", "ft/sec", "feet/sec"));
			m_units.Add(FOGEpanetMeasurementUnits.Volume, new UnitInfo("cbm", "cubic meters", "cbft", "cubic feet"));
			m_units.Add(FOGEpanetMeasurementUnits.WaterAge, new UnitInfo("h", "hours", "h", "hours"));
		}

		/// <summary>
		/// Initializes a new FOGEpanetMeasurementUnits
		/// </summary>
		/// <param name="project">An <see cref="ICalveNia"/> instance (usually, the current project)</param>
		public FOGEpanetMeasurementUnits(ICalveNia project)
		{
			m_project = project;
		}

		/// <summary>
		/// Gets a value indicating whether or not the current flow units is considered SI Metric
		/// </summary>
		private bool IsSIMetric
		{
			get
			{
				// Relies on the enum order: every member declared at or after LPS counts as SI,
				// every member before it as US customary, so reordering the enum changes which
				// side is used.
				return this.m_flowUnitCode >= FOGEpanetFlowUnitsCode.LPS; //If LPS (or higher) we need to use SI
			}
		}

		/// <summary>
		/// Prepare the measurement settings, allow for reading measurements from the database.
		/// </summary>
		public void ReadSettings()
		{
			// Without a project nothing is read and the defaults above apply.
			if (m_project != null)
			{
				IFogElement element = m_project.Structure[EpanetStructureConstants.Simulation.ELEMENT_NAME];
				using (var identCur = FOGCursor.MakeSearchCursor(element.ESRITable, null, true))
				{
					// Only the first simulation row is read; further rows are ignored.
					if (identCur.GetNext())
					{
						IRow row = identCur.CurrentRow;

						object val = GdbUtils.GetRowValue(row, element.Fields.FindESRIIndex(EpanetStructureConstants.Simulation.UNITS));

						// The raw value is converted to the enum's underlying type before the
						// check, so a code not defined in the enum leaves the current flow unit
						// unchanged instead of producing an undefined value.
						if (val != null && Enum.IsDefined(typeof(FOGEpanetFlowUnitsCode), Convert.ChangeType(val, Enum.GetUnderlyingType(typeof(FOGEpanetFlowUnitsCode)))))
						{ m_flowUnitCode = (FOGEpanetFlowUnitsCode)Enum.ToObject(typeof(FOGEpanetFlowUnitsCode), val); }

						val = GdbUtils.GetRowValue(row, element.Fields.FindESRIIndex(EpanetStructureConstants.Simulation.HEAD_LOSS));

						// Only the value 1 counts as Darcy-Weisbach or as mg/L; every other number
						// turns the setting off, while a null leaves it as it was.
						if (val != null)
						{ m_isDarcyWeisbachFormula = Convert.ToInt32(val) == 1; }

						val = GdbUtils.GetRowValue(row, element.Fields.FindESRIIndex(EpanetStructureConstants.Simulation.MASS_UNIT));

						if (val != null)
						{ m_isMGLMassUnit = Convert.ToInt32(val) == 1; }
					}
				}
			}
		}

		/// <summary>
		/// Convenience method to get the given <paramref name="parameterName"/>'s short hand name according to site specified units
		/// </summary>
		/// <param name="parameterName">The name of the <see cref="FOGEpanetMeasurementUnits"/></param>
		/// <returns>A <see cref="UnitInfo"/>'s short name according to <paramref name="parameterName"/></returns>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public string GetShortUnitName(string parameterName)
		{
			return this.GetUnitInfo(parameterName).ShortName;
		}

		/// <summary>
		/// Convenience method to get the given <paramref name="parameterName"/>'s long name according to site specified units
		/// </summary>
		/// <param name="parameterName">The name of the <see cref="FOGEpanetMeasurementUnits"/></param>
		/// <returns>A <see cref="UnitInfo"/>'s long name according to <paramref name="parameterName"/></returns>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public string GetLongUnitName(string parameterName)
		{
			return this.GetUnitInfo(parameterName).LongName;
		}

		/// <summary>
		/// Gets the defined <see cref="UnitInfo"/> for the specified <paramref name="parameterName"/> according to the site's settings
		/// </summary>
		/// <param name="parameterName">The name of the <see cref="UnitInfo"/> to retrieve</param>
		/// <returns>The <see cref="UnitInfo"/> corresponding to <paramref name="parameterName"/></returns>
		private UnitInfo GetUnitInfo(string parameterName)
		{
			// Null or empty names return the shared Empty instance, never null, so callers can
			// read ShortName and LongName without a null check.
			if (string.IsNullOrEmpty(parameterName))
			{ return UnitInfo.Empty; }

			UnitInfo unit;
			// Empty, FrictionFactor and MinorLossCoeff have no names on any side, so they fail
			// this test and end up returning Empty.
			if (m_units.TryGetValue(parameterName, out unit) && (!unit.IsUnitless)) //Should not return unitless
			{
				if (parameterName == Concentration)
				{
					// Concentration follows the mass-unit setting alone, not the flow units; for
					// example mg/L when that setting is 1, otherwise ug/L.
					return this.m_isMGLMassUnit ? unit.SIMetric : unit.USCustomary;
				}
				else if (parameterName == Demand || parameterName == Flow || parameterName == EmitterCoefficient)
				{
					if (unit.HasAlternative)
					{
						// The enum name is matched against the start of each alternative's short
						// name, so LPS picks "LPS" or "LPS @ 1 meter drop"; the US side is listed
						// with the enum member at the same position, and ShortName is the SI name,
						// so a US project still matches on the SI code.
						string stringCode = this.m_flowUnitCode.ToString();
						// Alternatives come back in the order they were added, so the first prefix
						// match wins; if nothing matches, the loop falls through and Empty is
						// returned.
						foreach (var alt in unit.GetAlternativeUnits(this.IsSIMetric ? UnitInfo.fogEpanetAlternativeUnitType.SIMetric : UnitInfo.fogEpanetAlternativeUnitType.USCustomary))
						{
							if (alt.ShortName.StartsWith(stringCode, StringComparison.CurrentCultureIgnoreCase))
							{
								return alt;
							}
						}
					}
				}
				else if (parameterName == RoughnessCoeff)
				{
					// With any formula other than Darcy-Weisbach no roughness unit is given, and
					// Empty is returned.
					if (this.m_isDarcyWeisbachFormula)
					{
						//Darcy-Weisbach supports SI Metric and USCustomary
						return this.IsSIMetric ? unit.SIMetric : unit.USCustomary; 
					}
				}
				else
				{
					// Entries built from alternatives only answer through the flow-code branch
					// above; any other parameter holding alternatives returns Empty.
					if (!unit.HasAlternative)
					{
						return this.IsSIMetric ? unit.SIMetric : unit.USCustomary;
					}
				}
			}

			return UnitInfo.Empty;
		}
	}
}
