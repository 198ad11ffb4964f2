/*
 * Turns the patterns section into time-series features whose points pair a time offset with a
 * multiplier. ParseLine stores each line as an id plus a list of values, and UpdateLine tags it
 * with the description from the preceding comment line. UpdateSection then reads the duration and
 * pattern step from the Times section. It also collects the pattern ids that reservoirs,
 * junctions, demands and the default option refer to, adds a one-value pattern for a default id
 * that has no lines, and merges lines that share an id into PatternInfo entries. ImportSection
 * reads only m_patterns, so it inserts nothing unless UpdateSection has run first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

using FOG.Common;
using FOG.Common.Exceptions;
using FOG.Interfaces;
using FOG.Project.FOG4Epanet.ExportImport.InpFile;
using static FOG.Project.FOG4Epanet.ExportImport.InpFile.ParsedImportSections;

namespace FOG.Project.FOG4Epanet
{
	internal sealed class ImportedPatternSection : EpanetInpImportSection
	{
		/// <summary>
		/// Holds the text of the latest comment line, which is cleared once a different pattern id
		/// appears.
		/// </summary>
		private string m_description;
		/// <summary>
		/// Holds the pattern id that m_description currently belongs to; it is null right after a
		/// comment line.
		/// </summary>
		private string m_commentPatternId;
		/// <summary>
		/// These are defaults, replaced by the Times section values in UpdateSection and written
		/// onto every imported feature.
		/// </summary>
		private int m_totalSimulationDuration = 86400;
		private int m_patternTimeStep = 3600;

		/// <summary>
		/// Records which usage type each referenced pattern id was seen with. An id listed under
		/// several types gets whichever type is met first while enumerating this dictionary.
		/// </summary>
		private readonly Dictionary<TypeEpanetTimeSeries, HashSet<string>> m_patternTypes = new Dictionary<TypeEpanetTimeSeries, HashSet<string>>();
		/// <summary>
		/// Keyed with the default ordinal comparer, so "P1" and "p1" become separate patterns.
		/// </summary>
		private readonly Dictionary<string, PatternInfo> m_patterns = new Dictionary<string, PatternInfo>();

		/// <summary>
		/// ParseLine uses Fields[0] for the first token of a line and Fields[1] for every later
		/// token. The comment field is mapped to the time-series description.
		/// </summary>
		public ImportedPatternSection(ICalveNia project)
			: base(project,
				new EpanetInpImportField(StructureConstants.TimeSeries.TIME_SERIES_ID,
					32,
					StructureFieldType.String,
					null,
					null,
					null),
				new EpanetInpImportField("Values_", -1, StructureFieldType.Double, 0.0, null, null)
			)
		{
			m_commentFOGFieldName = FOG.Interfaces.StructureConstants.TimeSeries.DESCRIPTION;
			FogElementName = FOG.Interfaces.StructureConstants.TimeSeries.ELEMENT_NAME;
			SectionType = InputSections.Patterns;
		}

		/// <summary>
		/// This is zero until UpdateSection fills m_patterns, and it matches the one progress step
		/// ImportSection takes per pattern.
		/// </summary>
		public override int ProcessorStepsRequired
		{
			get { return m_patterns.Count; }
		}

		public override void UpdateSection(IDictionary<InputSections, EpanetInpImportSection> inputSections)
		{
			if (null != m_parsedSection &&
				m_parsedSection.Count > 0)
			{
				try
				{
					EpanetInpImportSection otherSection;
					// A value that Convert.ToInt32 cannot convert throws into the outer catch,
					// which abandons the rest of this method.
					if (inputSections.TryGetValue(InputSections.Times, out otherSection))
					{
						IDictionary<string, object> times = otherSection.GetValues(null);
						if (null != times)
						{
							object dur;
							if (times.TryGetValue(EpanetStructureConstants.Simulation.DURATION, out dur))
							{
								m_totalSimulationDuration = Convert.ToInt32(dur);
							}
							if (times.TryGetValue(EpanetStructureConstants.Simulation.PATTERN_TIME_STEP, out dur))
							{
								m_patternTimeStep = Convert.ToInt32(dur);
							}
						}
					}

					// Patterns named by reservoirs are classed as reservoir head patterns.
					if (inputSections.TryGetValue(InputSections.Reservoirs, out otherSection))
					{
						IDictionary<string, object> resValues = otherSection.GetValues(StructureConstants.Reservoirs.RESERVOIR_ID);
						if (null != resValues)
						{
							object pattern;
							foreach (IDictionary<string, object> vals in resValues.Values)
							{
								if (null != vals && vals.TryGetValue(EpanetStructureConstants.Reservoirs.PATTERN_ID, out pattern))
								{
									AddPatternIdToDictionary(TypeEpanetTimeSeries.ReservoirHead, pattern as string);
								}
							}
						}
					}

					{
						string pDown = null;
						{
							IDictionary<string, object> options;
							// The Options pattern is kept in pDown as the default demand pattern.
							if (inputSections.TryGetValue(InputSections.Options, out otherSection))
							{
								options = otherSection.GetValues(null);
								object pattern;
								if (null != options && options.Count > 0 &&
									options.TryGetValue(EpanetStructureConstants.Simulation.PATTERN, out pattern))
								{
									pDown = pattern as string;
									AddPatternIdToDictionary(TypeEpanetTimeSeries.Demand, pDown);
								}
							}

							{
								IDictionary<string, object> jValues;
								if (inputSections.TryGetValue(InputSections.Junctions, out otherSection))
								{
									jValues = otherSection.GetValues(StructureConstants.Manholes.MANHOLE_ID);
									if (null != jValues)
									{
										object pattern;
										foreach (IDictionary<string, object> vals in jValues.Values)
										{
											if (null != vals && vals.TryGetValue("Pattern_", out pattern))
											{
												AddPatternIdToDictionary(TypeEpanetTimeSeries.Demand, pattern as string);
											}
										}
									}
								}

								{
									IDictionary<string, object> dValues;
									if (inputSections.TryGetValue(InputSections.Demands, out otherSection))
									{
										// Each value from the demand section is a list of pattern
										// ids, one per demand category.
										dValues = otherSection.GetValues(EpanetStructureConstants.DemandNodeTable.PATTERN_ID);
										if (null != dValues)
										{
											foreach (System.Collections.ArrayList demCats in dValues.Values)
											{
												if (null != demCats)
												{
													for (int ii = 0; ii < demCats.Count; ii++)
													{
														AddPatternIdToDictionary(TypeEpanetTimeSeries.Demand, demCats[ii] as string);
													}
												}
											}
										}
									}

									{
										// If no line defines the default pattern, a one-value
										// pattern is added under its id. The value is the id
										// parsed as a number when possible, otherwise 1.0, so id
										// "2" gives [2.0] and "abc" gives [1.0]. This id match
										// ignores case, unlike the type lookup below.
										if (null != pDown)
										{
											bool foundIt = false;
											foreach (ParsedSection ps in m_parsedSection)
											{
												ParsedValuesSection pvs = ps as ParsedValuesSection;
												object tsId;
												if (null != pvs &&
													(pvs.TryGetValue(StructureConstants.TimeSeries.TIME_SERIES_ID, out tsId)))
												{
													string tid = tsId as string;
													if (String.Equals(tid, pDown, StringComparison.CurrentCultureIgnoreCase))
													{
														foundIt = true;
														break;
													}
												}
											}

											if (false == foundIt)
											{
												Dictionary<string, object> newValues = new Dictionary<string, object>();
												newValues[StructureConstants.TimeSeries.TIME_SERIES_ID] = pDown;
												double val;
												if (false == double.TryParse(pDown, NumberStyles.Float, CultureInfo.InvariantCulture, out val))
												{
													val = 1.0;
												}

												List<object> valuesList = new List<object> { val };

												newValues["Values_"] = valuesList;
												m_parsedSection.Add(newValues);
											}
										}
										// A zero step falls back to 3600 only for the point
										// positions; ImportSection still writes m_patternTimeStep
										// unchanged.
										int patternStep = (m_patternTimeStep != 0 ? m_patternTimeStep : 3600);
										foreach (ParsedSection ps in m_parsedSection)
										{
											ParsedValuesSection pvs = ps as ParsedValuesSection;
											object tsId;
											if (null != pvs && pvs.TryGetValue(StructureConstants.TimeSeries.TIME_SERIES_ID, out tsId))
											{
												string id = tsId as string;
												if (false == String.IsNullOrEmpty(id))
												{
													object items;
													if (pvs.TryGetValue("Values_", out items))
													{
														IList<object> valueList = items as IList<object>;
														if (null != valueList)
														{
															PatternInfo info;
															// Lines that repeat an id accumulate into the same
															// PatternInfo.
															if (false == m_patterns.TryGetValue(id, out info))
															{
																m_patterns[id] = info = new PatternInfo { Id = id };
															}

															// The type is fixed by the first line of an id and
															// stored as the enum's underlying numeric value. An
															// id that nothing refers to is classed as General.
															if (null == info.Type)
															{
																foreach (var kvp in m_patternTypes)
																{
																	if (kvp.Value.Contains(id))
																	{
																		info.Type = Convert.ChangeType(kvp.Key, Enum.GetUnderlyingType(typeof(TypeEpanetTimeSeries)));
																		break;
																	}
																}
																if (null == info.Type)
																{
																	info.Type = Convert.ChangeType(TypeEpanetTimeSeries.General, Enum.GetUnderlyingType(typeof(TypeEpanetTimeSeries)));
																}
															}

															object desc;
															// Each line of the pattern overwrites the
															// description, which UpdateLine gave the same value
															// for consecutive lines of one id.
															if (pvs.TryGetValue(m_commentFOGFieldName, out desc))
															{
																info.Description = desc as string;
															}

															try
															{
																for (int ii = 0; ii < valueList.Count; ii++)
																{
																	// Points continue across lines. With step 3600 and a
																	// first line of six values, X runs from 0 to 18000.
																	// On the next line, ii=0 sees Count 6 and gives X
																	// 21600, and ii=1 sees Count 7 and gives 25200.
																	int index = (info.Points.Count > ii ? info.Points.Count : ii);
																	info.Points.Add(new PatternInfo.Coord
																	{
																		X = new Nullable<double>(index * patternStep),
																		Y = Convert.ToDouble(valueList[ii])
																	});
																}
															}
															catch (System.Exception) { }// allowed to fail silently
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
				catch (System.Exception) { }// allowed to fail silently
			}
		}

		/// <summary>
		/// One multipoint feature is inserted per pattern with points. Unlike the other methods
		/// here, exceptions are rethrown.
		/// </summary>
		public override void ImportSection()
		{
			if (0 < m_patterns.Count)
			{
				try
				{
					IFogElement patternElement = m_project.Structure[FogElementName];
					IFeatureClass patternFc = patternElement.ESRIFeatureClass;
					// The existing features are cleared only when id "1" or "Pattern_default" is
					// present; otherwise new features are added next to the existing ones.
					if (m_patterns.ContainsKey("1") || m_patterns.ContainsKey("Pattern_default"))
					{
						patternFc.ClearFeatureClass();
					}
					using (FOGCursor cursor = FOGCursor.MakeInsertCursor(patternFc, true))
					{
						// One buffer is reused for every pattern; a pattern with no points
						// is not inserted.
						IFeatureBuffer fb = patternFc.CreateFeatureBuffer();

						foreach (PatternInfo info in m_patterns.Values)
						{
							if (info.Points.Count > 0)
							{
								List<IPoint> projList = new List<IPoint>(info.Points.Count);

								foreach (PatternInfo.Coord coord in info.Points)
								{
									// Only coordinates with both values become points.
									if (coord.X.HasValue && coord.Y.HasValue)
									{
										IPoint newPoint = GeometryUtils.CreatePoint(coord.X.Value, coord.Y.Value, patternElement.ESRISpatialReference);
										projList.Add(newPoint);
									}
								}
								IMultipoint newMPoint = GeometryUtils.CreateMultipoint(projList);

								fb.Shape = (IGeometry)(GeometryUtils.Project(newMPoint, patternElement.ESRISpatialReference));
							}

							// Without geometry there is no importing.
							if (info.Points.Count > 0 && false == fb.Shape.IsNullOrEmpty())
							{
								// no need to go through the complexities of having a large dictionary.
								fb.SetRowValue(patternElement.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_SERIES_ID), info.Id);
								// Type is written as the numeric value set in UpdateSection. The
								// time step and duration are the same for every pattern.
								fb.SetRowValue(patternElement.Fields.FindESRIIndex(StructureConstants.TimeSeries.TYPE), info.Type);
								fb.SetRowValue(patternElement.Fields.FindESRIIndex(StructureConstants.TimeSeries.DESCRIPTION), info.Description);
								fb.SetRowValue(patternElement.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_STEP), Convert.ToDouble(m_patternTimeStep));
								fb.SetRowValue(patternElement.Fields.FindESRIIndex(StructureConstants.TimeSeries.TIME_DURATION), Convert.ToDouble(m_totalSimulationDuration));

								cursor.InsertFeature(fb);
							}

							// Progress steps for every pattern, including those not inserted, so
							// the count matches ProcessorStepsRequired.
							Context.StepProgressBar();
						}

						fb.ReleaseComObject();
					}
					// The extent is recomputed once, after all inserts.
					patternFc.UpdateFeatureClassExtent();
				}
				catch (System.Exception) { throw; }
			}
		}

		/// <summary>
		/// For example, "P1 1.0 1.2 0.8" becomes a row with id P1 and Values_ [1.0, 1.2, 0.8], plus
		/// the description added by UpdateLine. A blank line yields only an empty Values_ list, and
		/// UpdateSection skips it because it has no id.
		/// </summary>
		protected override void ParseLine(string line)
		{
			if (line.StartsWith(";"))
			{
				ParseComment(line);
				return;
			}

			// get rid of any trailing comments.
			int commentIndex = line.IndexOf(';');
			if (commentIndex > 0)
			{
				line = line.Substring(0, commentIndex);
			}
			// split on any white space.
			string[] vals = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			// Instead of using straight arrays we need to utilize a dictionary since we do not know how many
			// values are on each line.
			Dictionary<string, object> parsedValues = new Dictionary<string, object>();
			List<object> multiValues = new List<object>();
			for (int ii = 0; ii < vals.Length; ii++)
			{
				string parsedVal = vals[ii].Trim();
				if (false == String.IsNullOrEmpty(parsedVal))
				{
					if (0 == ii)
					{
						parsedValues.Add(Fields[ii].FOGFieldName, Fields[ii].ParseFieldValue(parsedVal));
					}
					else
					{
						// Every token after the id is parsed as a double, whatever type Fields[1]
						// declares.
						multiValues.Add(Fields[1].ParseFieldValue(parsedVal, StructureFieldType.Double));
					}
				}
			}

			parsedValues.Add("Values_", multiValues);

			UpdateLine(parsedValues);

			// Add to the list of pars.
			m_parsedSection.Add(parsedValues);
		}
		/// <summary>
		/// Keeps the latest comment line; UpdateLine attaches it to the rows of the pattern that
		/// follows it.
		/// </summary>
		protected override void ParseComment(string line)
		{
			// Clearing the id lets UpdateLine bind this description to the next pattern id it
			// sees. A second comment line replaces the first, and Substring(1) drops the leading
			// semicolon.
			m_commentPatternId = null;
			m_description = line.Substring(1).TrimStart();
		}

		/// <summary>
		/// For example, after "; Morning", the lines "P1 ..." and "P1 ..." both get "Morning", but
		/// a following "P2 ..." clears it and gets null. The id comparison is case-sensitive, and
		/// the key is written even when the description is null.
		/// </summary>
		protected override void UpdateLine(IDictionary<string, object> parsedValues)
		{
			if (null != parsedValues)
			{
				object id;
				string patternId = parsedValues.TryGetValue(StructureConstants.TimeSeries.TIME_SERIES_ID, out id) ? id as string : null;
				if (null == m_commentPatternId)
				{
					m_commentPatternId = patternId;
				}
				else if (false == String.Equals(m_commentPatternId, patternId))
				{
					m_commentPatternId = patternId;
					m_description = null;
				}
				parsedValues[m_commentFOGFieldName] = m_description;
			}
		}
		/// <summary>
		/// Null or empty ids are ignored, which includes values that were not strings. The HashSet
		/// absorbs repeats of an id.
		/// </summary>
		private void AddPatternIdToDictionary(TypeEpanetTimeSeries type, string patternId)
		{
			if (false == String.IsNullOrEmpty(patternId))
			{
				HashSet<string> patterns;
				if (false == m_patternTypes.TryGetValue(type, out patterns))
				{
					m_patternTypes[type] = new HashSet<string> { patternId };
				}
				else
				{
					patterns.Add(patternId);
				}
			}
		}

		/// <summary>
		/// Collects one pattern's data across its lines. In each point, X is the time offset and Y
		/// is the multiplier.
		/// </summary>
		private sealed class PatternInfo
		{
			public PatternInfo()
			{
				Points = new List<Coord>();
			}

			public string Id { get; set; }

			public object Type { get; set; }

			public string Description { get; set; }

			public List<Coord> Points { get; set; }

			public sealed class Coord
			{
				public Nullable<double> X { get; set; }

				public Nullable<double> Y { get; set; }
			}
		}
	}
}
