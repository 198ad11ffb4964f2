/*
 * Loads the results of an EPANET run and serves them to the rest of the project. LoadOutputFile
 * picks a loader from the file extension. An extended-period binary file is parsed in one pass
 * into per-node and per-link records, a header of result entries, a step-indexed value cache,
 * running statistics and per-type histograms. A fire-flow run only deserializes its header from an
 * XML sibling. Later reads go through the header selection and the cache. PrepareResultsReading
 * must open a file reader first whenever the cache does not hold everything.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FOG.Common;
using FOG.Interfaces;
using FOG.Project.ExportImport.Results;
using FOG.Project.FOG4Epanet.Properties;

namespace FOG.Project.FOG4Epanet
{
	/// <summary>
	/// Represents Simulation Results of EPANET simulation.
	/// </summary>
	internal sealed class EpanetSimulationResults
	{
		#region Constants


		/// <summary>
		/// Extensions are kept without the leading dot; IsBinaryResultFile and IsFireFlowResultFile
		/// compare them with EndsWith, and Path.ChangeExtension accepts them in this form.
		/// </summary>
		internal const string INPUT_FILE_EXTENSION = "inp";
		internal const string GENERAL_OUTPUT_FILE_EXTENSION = "out";
		internal const string HYDRAULIC_FILE_EXTENSION = "hyd";
		internal const string REPORT_FILE_EXTENSION = "rpt";
		internal const string FIRE_FLOW_OUTPUT_BINARY_FILE_EXTENSION = "frb";
		internal const string FIRE_FLOW_OUTPUT_XML_FILE_EXTENSION = "xml";

		private const string ENERGY_REPORT_FILE_NAME_SUFFIX = @"_energy";
		private const string REACTION_REPORT_FILE_NAME_SUFFIX = @"_reaction";
		/// <summary>
		/// Formatting with a base name such as "run" gives "run_energy.rpt"; IsEnergyReportFile and
		/// IsReactionReportFile test only for the suffix.
		/// </summary>
		public const string ENERGY_REPORT_FILE_NAME_TEMPLATE = "{0}" + ENERGY_REPORT_FILE_NAME_SUFFIX + "." + REPORT_FILE_EXTENSION;
		public const string REACTION_REPORT_FILE_NAME_TEMPLATE = "{0}" + REACTION_REPORT_FILE_NAME_SUFFIX + "." + REPORT_FILE_EXTENSION;

		#endregion

		#region Static Fields

		/// <summary>
		/// ParseStatisticsCode tests these flags in this order and takes the first that matches, so
		/// the order decides the result when a code carries more than one flag.
		/// </summary>
		public static readonly ReadOnlyCollection<fogEpanetStatisticParameters> StatisticTypes = new ReadOnlyCollection<fogEpanetStatisticParameters>(new[] { fogEpanetStatisticParameters.Max, fogEpanetStatisticParameters.Min, fogEpanetStatisticParameters.Average });
		public static readonly ReadOnlyCollection<fogEpanetResultType> LinkResultTypes = new ReadOnlyCollection<fogEpanetResultType>(new[] { fogEpanetResultType.LinkFlow, fogEpanetResultType.LinkFrictionFactor, fogEpanetResultType.LinkQuality, fogEpanetResultType.LinkReactionRate, fogEpanetResultType.LinkSetting, fogEpanetResultType.LinkStatus, fogEpanetResultType.LinkUnitHeadloss, fogEpanetResultType.LinkVelocity});
		/// <summary>
		/// ProcessCurrentValue treats every type that is not in this list as a link result.
		/// </summary>
		public static readonly ReadOnlyCollection<fogEpanetResultType> NodeResultTypes = new ReadOnlyCollection<fogEpanetResultType>(new[] { fogEpanetResultType.NodeDemand, fogEpanetResultType.NodePressure, fogEpanetResultType.NodeQuality, fogEpanetResultType.NodeTotalHead });
		
		#endregion

		#region Fields

		/// <summary>
		/// The first five members are cast straight from the loop index that reads the counts, so
		/// their numeric order must match the order of counts in the file. Junction and Pipe are
		/// derived from them afterwards.
		/// </summary>
		private enum Features
		{
			Node = 0,
			Tank = 1,
			Link = 2,
			Pump = 3,
			Valve = 4,
			Junction = 5,
			Pipe = 6
		}

		private readonly ICalveNia m_project;
		private FOGEpanetResultsHeader m_resultsHeader;
		/// <summary>
		/// Created by PrepareResultsReading only when the cache is not full. The value getters use
		/// it to fetch entries that the cache lacks.
		/// </summary>
		private FOGEpanetResultFileReader m_binaryResultReader;
		private EpanetFireflowResultsReader m_fireFlowBinaryResultReader;
		private readonly Dictionary<string, EpanetNodeResults> m_nodesResults = new Dictionary<string, EpanetNodeResults>();
		private readonly Dictionary<string, EpanetLinkResults> m_linksResults = new Dictionary<string, EpanetLinkResults>();
		private readonly FOGEpanetTimingData m_timingData = new FOGEpanetTimingData();
		/// <summary>
		/// Example: 10 nodes and 2 tanks give 8 junctions; 12 links, 1 pump and 1 valve give 10
		/// pipes.
		/// </summary>
		private readonly Dictionary<Features, int> m_counts = new Dictionary<Features, int>();
		/// <summary>
		/// Every value read during binary loading is stored here by step. When FullCache is set,
		/// reads skip the file.
		/// </summary>
		private readonly FOGEpanetResultsCache m_resultCache = new FOGEpanetResultsCache();
		/// <summary>
		/// Holds one histogram per result type, fed with each value ProcessCurrentValue handles and
		/// emptied by Clear.
		/// </summary>
		private readonly Dictionary<fogEpanetResultType, DynamicResultHystogram> m_cachedHystograms = new Dictionary<fogEpanetResultType, DynamicResultHystogram>();

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the EpanetSimulationResults class.
		/// </summary>
		/// <param name="project">current project for manipulations.</param>
		public EpanetSimulationResults(ICalveNia project)
		{
			m_project = project;
			ShowCurrentTabularData = false;
			ShowStatisticsTabularData = true;
			DataPath = string.Empty;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Gets version of EPANET.
		/// </summary>
		public string Version { get; private set; }

		/// <summary>
		/// Gets description of EPANET simulation.
		/// </summary>
		public string Description { get; private set; }

		public FOGEpanetSimulationType SimulationType { get; set; }

		/// <summary>
		/// Gets/sets dictionary of links results.
		/// </summary>
		public IDictionary<string, EpanetLinkResults> Links
		{
			get
			{
				return m_linksResults;
			}
		}

		/// <summary>
		/// Gets/sets dictionary of nodes results.
		/// </summary>
		public IDictionary<string, EpanetNodeResults> Nodes
		{
			get
			{
				return m_nodesResults;
			}
		}

		/// <summary>
		/// Gets/sets information if results were generated with warning messages in report.
		/// </summary>
		public bool IsGeneratedWithWarnings { get; set; }

		/// <summary>
		/// These defaults match the fallbacks SetTabularDataProperties uses when the simulation
		/// table lacks a column.
		/// </summary>
		public bool ShowCurrentTabularData { get; set; }
		public bool ShowStatisticsTabularData { get; set; }

		public ISimulationTimingData TimingData
		{
			get
			{
				return m_timingData;
			}
		}

		public FOGEpanetResultsHeader ResultsDescription
		{
			get { return m_resultsHeader; }
		}

		/// <summary>
		/// Holds the .out path for an extended-period run and the .frb path for fire flow;
		/// PrepareResultsReading opens its readers on it.
		/// </summary>
		public string DataPath { get; private set; }
		#endregion

		#region Public Methods

		/// <summary>
		/// If the file exists but has neither extension, the method returns false without clearing
		/// anything. A missing file clears all loaded results, after an optional warning.
		/// </summary>
		public bool LoadOutputFile(string outputFile, bool showMessageBox)
		{
			if (File.Exists(outputFile))
			{
				if (IsBinaryResultFile(outputFile))
				{
					SimulationType = FOGEpanetSimulationType.ExtendedPeriod;
					return LoadBinaryOutputFile(outputFile);
				}
				if (IsFireFlowResultFile(outputFile))
				{
					SimulationType = FOGEpanetSimulationType.FireFlow;
					return LoadFireFlowOutputFile(outputFile);
				}
			}
			else
			{
				if (showMessageBox)
				{
					CommonUtils.ShowWarningMessage(m_project.OwnerHWnd, Resources.OUTPUT_BINARY_FILE_NOT_FOUND);
				}
				Clear();
			}
			return false;
		}

		private bool LoadBinaryOutputFile(string outputFile)
		{
			bool result = false;
			// The stream is closed when the BinaryReader is disposed at the end of the using
			// block.
			FileStream stream = File.Open(outputFile, FileMode.Open, FileAccess.Read, FileShare.Read);
			using (BinaryReader reader = new BinaryReader(stream, Encoding.Default))
			{
				int magicNumber = reader.ReadInt32();
				// On a wrong magic value or a stream that cannot seek, nothing is cleared or read
				// and the result stays false. The tabular settings are still refreshed afterwards.
				if (EpanetSimulationResults.MAGIC_NUMDER == magicNumber
					&& reader.BaseStream.CanSeek)
				{
					//read header file
					Clear();
					// Both clears are needed because m_counts.Add below throws on a key that is
					// already present.
					m_counts.Clear();

					DataPath = outputFile;
					m_resultsHeader = new FOGEpanetResultsHeader();
					FOG.Common.ApplicationContext context = new FOG.Common.ApplicationContext(m_project.Structure.Application);
					try
					{
						Version = reader.ReadInt32().ToString(CultureInfo.InvariantCulture);
						//read counts of nodes, tanks, links, pumps and valves
						int firstThird = 0;
						int remains = 0;
						for (int i = 0; i < 5; i++)
						{
							int count = reader.ReadInt32();
							m_counts[(Features)i] = count;
							if (i == 0)
							{
								firstThird = firstThird + 1;
							}
							else if (i == 2)
							{
								firstThird = firstThird + 1;
							}
							if (i == 3)
							{
								remains = remains + count;
							}
						}

						m_counts.Add(Features.Junction, m_counts[Features.Node] - m_counts[Features.Tank]);
						m_counts.Add(Features.Pipe, m_counts[Features.Link] - m_counts[Features.Pump] - m_counts[Features.Valve]);
						reader.BaseStream.Seek(20, SeekOrigin.Current);

						m_timingData.ReportStart = reader.ReadInt32();
						m_timingData.ReportStep = reader.ReadInt32();
						m_timingData.Duration = reader.ReadInt32();

						// Steps are indexed from 0 through StepCount inclusive, so the cache needs
						// one more slot than StepCount.
						m_resultCache.TimeStepsCount = m_timingData.StepCount + 1;
						// Auto clearing is off while loading so stored values are kept. It is
						// switched back on after the using block, whether loading succeeded or
						// failed.
						m_resultCache.AllowAutoClearing = false;

						//Initializing
						try
						{
							int i;
							Description = string.Empty; //reading of description - system messages issues

							// Reads three length-prefixed strings, trims trailing NULs and spaces,
							// skips blank ones and joins the rest with newlines. An exception
							// keeps whatever Description was built so far and loading goes on.
							for (i = 0; i < 3; ++i)
							{
								string description = reader.ReadString();
								string currentDescriptionLine = description.TrimEnd('\0', ' ');
								if (currentDescriptionLine.Length > 0)
								{
									Description = Description + (Description.Length == 0 ? string.Empty : Environment.NewLine) + currentDescriptionLine;
								}
							}
						}
						catch (Exception)
						{
						}

						int timeStepsCount = m_timingData.StepCount;
						context.ShowProgressBar(Resources.SIMULATION_RESULTS_IMPORTING, 0, remains + (firstThird) * timeStepsCount);
						reader.BaseStream.Seek(884, SeekOrigin.Begin);

						//Reading nodes
						StringCollection nodes = new StringCollection();
						FOGEpanetResultsEntryGroup nodesGroup = new FOGEpanetResultsEntryGroup {GroupName = "Nodes", IsTimeDependent = true};
						// Each node gets four entries, one per node result type.
						nodesGroup.Entries.Capacity = 4 * m_counts[Features.Node];
						m_resultsHeader.AddGroup(nodesGroup);
						for (int i = 1; i <= m_counts[Features.Node]; i++) //Node IDs
						{
							string shortId = Encoding.Default.GetString(reader.ReadBytes(32));
							string nodeId = shortId.TrimEnd('\0');
							long currentPosition = reader.BaseStream.Position;
							EpanetNodeResults nodeProps = new EpanetNodeResults(nodeId);
							//Node Elevation
							reader.BaseStream.Seek((32 * (m_counts[Features.Node] - i) + 32 * m_counts[Features.Link] + 12 * m_counts[Features.Link] + 8 * m_counts[Features.Tank] + 4 * (i - 1)), SeekOrigin.Current);
							nodeProps.Elevation = reader.ReadSingle();
							m_nodesResults.Add(nodeId, nodeProps);
							nodes.Add(nodeId);
							// Restoring the position lets the next iteration read the following
							// 32-byte ID.
							reader.BaseStream.Position = currentPosition;
						}
						// Per-step values are later read in nodesGroup.Entries order, so these
						// four loops must add all demands, then all heads, then pressures, then
						// qualities, as the file lays them out.
						for (int i = 0; i < nodes.Count; i++)
						{
							nodesGroup.AddEntry(new FOGEpanetResultEntry {ParentId = nodes[i], EntryType = fogEpanetResultType.NodeDemand});
						}
						for (int i = 0; i < nodes.Count; i++)
						{
							nodesGroup.AddEntry(new FOGEpanetResultEntry {ParentId = nodes[i], EntryType = fogEpanetResultType.NodeTotalHead});
						}
						for (int i = 0; i < nodes.Count; i++)
						{
							nodesGroup.AddEntry(new FOGEpanetResultEntry {ParentId = nodes[i], EntryType = fogEpanetResultType.NodePressure});
						}
						for (int i = 0; i < nodes.Count; i++)
						{
							nodesGroup.AddEntry(new FOGEpanetResultEntry {ParentId = nodes[i], EntryType = fogEpanetResultType.NodeQuality});
						}
						Application.DoEvents();

						//Reading links
						StringCollection links = new StringCollection();
						FOGEpanetResultsEntryGroup linksGroup = new FOGEpanetResultsEntryGroup { GroupName = "Links", IsTimeDependent = true, Entries = { Capacity = 8 * m_counts[Features.Link] } };
						m_resultsHeader.AddGroup(linksGroup);
						for (int i = 1; i <= m_counts[Features.Link]; i++)
						{
							string name = Encoding.Default.GetString(reader.ReadBytes(32));
							string id = name.TrimEnd('\0');
							long currentPosition = reader.BaseStream.Position;
							EpanetLinkResults linkProps = new EpanetLinkResults(id);
							//FromNode
							reader.BaseStream.Seek((32 * (m_counts[Features.Link] - i) + 4 * (i - 1)), SeekOrigin.Current);
							// Node indexes in the file are 1-based, hence the -1 into the nodes
							// list.
							linkProps.FromNode = nodes[reader.ReadInt32() - 1];
							//ToNode
							reader.BaseStream.Seek(4 * (m_counts[Features.Link] - i) + 4 * (i - 1), SeekOrigin.Current);
							linkProps.ToNode = nodes[reader.ReadInt32() - 1];
							//Link Length
							reader.BaseStream.Seek(4 * (m_counts[Features.Link] - i) + 4 * m_counts[Features.Link] + 8 * m_counts[Features.Tank] + 4 * m_counts[Features.Node] + 4 * (i - 1), SeekOrigin.Current);
							linkProps.Length = reader.ReadSingle();
							//Link Diameter
							reader.BaseStream.Seek(4 * (m_counts[Features.Link] - i) + 4 * (i - 1), SeekOrigin.Current);
							linkProps.Diameter = reader.ReadSingle();
							reader.BaseStream.Position = currentPosition;

							m_linksResults.Add(id, linkProps);
							links.Add(id);
						}
						// As with nodes, the order of these eight loops must match the order of
						// link values in each step.
						for (int i = 0; i < links.Count; i++)
						{
							linksGroup.AddEntry(new FOGEpanetResultEntry {ParentId = links[i], EntryType = fogEpanetResultType.LinkFlow});
						}
						for (int i = 0; i < links.Count; i++)
						{
							linksGroup.AddEntry(new FOGEpanetResultEntry {ParentId = links[i], EntryType = fogEpanetResultType.LinkVelocity});
						}
						for (int i = 0; i < links.Count; i++)
						{
							linksGroup.AddEntry(new FOGEpanetResultEntry {ParentId = links[i], EntryType = fogEpanetResultType.LinkUnitHeadloss});
						}
						for (int i = 0; i < links.Count; i++)
						{
							linksGroup.AddEntry(new FOGEpanetResultEntry {ParentId = links[i], EntryType = fogEpanetResultType.LinkQuality});
						}
						for (int i = 0; i < links.Count; i++)
						{
							linksGroup.AddEntry(new FOGEpanetResultEntry {ParentId = links[i], EntryType = fogEpanetResultType.LinkStatus});
						}
						for (int i = 0; i < links.Count; i++)
						{
							linksGroup.AddEntry(new FOGEpanetResultEntry {ParentId = links[i], EntryType = fogEpanetResultType.LinkSetting});
						}
						for (int i = 0; i < links.Count; i++)
						{
							linksGroup.AddEntry(new FOGEpanetResultEntry {ParentId = links[i], EntryType = fogEpanetResultType.LinkReactionRate});
						}
						for (int i = 0; i < links.Count; i++)
						{
							linksGroup.AddEntry(new FOGEpanetResultEntry {ParentId = links[i], EntryType = fogEpanetResultType.LinkFrictionFactor});
						}

						m_resultsHeader.UpdateObjectInternalLinks();
						Application.DoEvents();

						//Reading energy usage - pumps only
						int pumpsOffset = 884 + 36 * m_counts[Features.Node] + 52 * m_counts[Features.Link] + 8 * m_counts[Features.Tank];
						// The pump section starts after the fixed block and the node, link and
						// tank sections.
						reader.BaseStream.Seek(pumpsOffset, SeekOrigin.Begin); //Output::SaveResults
						for (int i = 1; i <= m_counts[Features.Pump]; i++)
						{
							// C# evaluates arguments left to right, so the seven reads happen in
							// the listed order. The pump's link ID is a 1-based index into links.
							CreatePumpEnergy(
								links[reader.ReadInt32() - 1], //Pump ID
								reader.ReadSingle(), //Utilization
								reader.ReadSingle(), //Efficiency
								reader.ReadSingle(), //KWattsPerMGal
								reader.ReadSingle(), //KWatts
								reader.ReadSingle(), //PeakKWatts
								reader.ReadSingle()); //Cost
							context.StepProgressBar();
						}
						Application.DoEvents();

						//Reading result values
						int offset = 884 + 36 * m_counts[Features.Node] + (+52) * m_counts[Features.Link] + 8 * m_counts[Features.Tank] + (+28) * m_counts[Features.Pump] + 4;
						reader.BaseStream.Seek(offset, SeekOrigin.Begin); //Output::SaveResults
						// HeaderLength records where the per-step values begin.
						m_resultsHeader.HeaderLength = offset;

						// Each step holds all node values, then all link values, in header entry
						// order.
						for (int currentStep = 0; currentStep <= timeStepsCount; currentStep++)
						{
							int time = (int)m_timingData.GetTime(currentStep);
							m_resultsHeader.TimesAsSeconds.Add(time);
							// Collects this step's total heads so the headloss of each link can be
							// recomputed below.
							Dictionary<string, float> nodesHeadValues = new Dictionary<string, float>();
							for (int i = 0; i < nodesGroup.Entries.Count; i++)
							{
								FOGEpanetResultEntry entry = nodesGroup.Entries[i];
								float value = ProcessCurrentValue(entry, currentStep, reader.ReadSingle(), timeStepsCount + 1);

								if (entry.EntryType == fogEpanetResultType.NodeTotalHead)
								{
									nodesHeadValues[entry.ParentId] = value;
								}
							}

							context.StepProgressBar();
							Application.DoEvents();

							for (int i = 0; i < linksGroup.Entries.Count; i++)
							{
								FOGEpanetResultEntry entry = linksGroup.Entries[i];
								if (entry.EntryType != fogEpanetResultType.LinkUnitHeadloss)
								{
									ProcessCurrentValue(entry, currentStep, reader.ReadSingle(), timeStepsCount + 1);
								}
								else
								{
									string linkId = entry.ParentId;
									// The file value is read anyway to keep the stream position in
									// step, and it is kept when the link is unknown or its length
									// is zero.
									float value = reader.ReadSingle();

									if (m_linksResults.ContainsKey(linkId))
									{
										string MNodeId = m_linksResults[linkId].ToNode;
										string INodeId = m_linksResults[linkId].FromNode;
										float MNodeHeadValue;
										float INodeHeadValue;

										// A node missing from this step's heads yields 0.
										nodesHeadValues.TryGetValue(MNodeId, out MNodeHeadValue);
										nodesHeadValues.TryGetValue(INodeId, out INodeHeadValue);

										float lenght = (float)(m_linksResults[linkId].Length);
										if (lenght != 0)
										{
											// Example: heads of 50 and 48 at the two ends and a
											// length of 400 give 2 * 1000 / 400 = 5.
											value = (float)((Math.Abs((MNodeHeadValue - INodeHeadValue)) * 1000) / lenght);
										}
									}

									ProcessCurrentValue(entry, currentStep, value, timeStepsCount + 1);
								}
							}

							context.StepProgressBar();
							Application.DoEvents();
						}

						// An exception anywhere above returns false but leaves the partly filled
						// dictionaries, header and cache in place.
						result = true;
						context.HideProgressBar();
					}
					catch (Exception)
					{
						result = false;
						context.HideProgressBar();
					}

					context.StatusBarText = string.Empty;
				}
				reader.Close();
				m_resultCache.AllowAutoClearing = true;
			}
			// This runs whether or not loading succeeded.
			SetTabularDataProperties();
			return result;
		}

		private bool LoadFireFlowOutputFile(string outputFile)
		{
			Clear();

			// A fire-flow run has no time series, so timing is zeroed and the cache gets a single
			// step.
			m_timingData.ReportStart = 0;
			m_timingData.ReportStep = 0;
			m_timingData.Duration = 0;
			try
			{
				int iVer;
				FOGEpanetUtils.GetVersion(out iVer);
				Version = iVer.ToString(CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				Version = string.Empty;
			}

			m_resultCache.TimeStepsCount = 1;

			// Whether the caller passed the .frb or the .xml file, DataPath becomes the .frb
			// sibling and the header comes from the .xml sibling.
			DataPath = Path.ChangeExtension(outputFile, FIRE_FLOW_OUTPUT_BINARY_FILE_EXTENSION);
			string sXML = Path.ChangeExtension(outputFile, FIRE_FLOW_OUTPUT_XML_FILE_EXTENSION);
			m_resultsHeader = FOGEpanetResultsHeader.Deserialize(sXML);

			SetTabularDataProperties();

			// Returns true unless an exception escapes from Deserialize.
			return true;
		}

		private void SetTabularDataProperties()
		{
			// Only the first row of the simulation table is read; if there is none, the current
			// values are kept.
			IFogElement simulationElement = m_project.Structure[EpanetStructureConstants.Simulation.ELEMENT_NAME];
			using (FOGCursor cursor = FOGCursor.MakeSearchCursor(simulationElement.ESRITable, null, true))
			{
				if (cursor.GetNext())
				{
					int currentDataTableIndex = simulationElement.Fields.FindESRIIndex(EpanetStructureConstants.Simulation.CURRENT_DATA_TABLE);
					int statisticsDataTableIndex = simulationElement.Fields.FindESRIIndex(EpanetStructureConstants.Simulation.STATISTICS_DATA_TABLE);
					if (currentDataTableIndex >= 0)
					{
						ShowCurrentTabularData = Convert.ToBoolean(GdbUtils.GetRowValue(cursor.CurrentRow, currentDataTableIndex));
					}
					else
					{
						ShowCurrentTabularData = false;
					}

					if (statisticsDataTableIndex >= 0)
					{
						ShowStatisticsTabularData = Convert.ToBoolean(GdbUtils.GetRowValue(cursor.CurrentRow, statisticsDataTableIndex));
					}
					else
					{
						ShowStatisticsTabularData = true;
					}
				}
			}
		}

		/// <summary>
		/// Both outputs are null when no value of this type has been processed since the last
		/// Clear.
		/// </summary>
		public void GetHystogramValues(fogEpanetResultType valueType, out double[] values, out long[] frequencies)
		{
			DynamicResultHystogram hystogram;
			if (m_cachedHystograms.TryGetValue(valueType, out hystogram))
			{
				hystogram.GetHystogramValues(out values, out frequencies);
			}
			else
			{
				values = null;
				frequencies = null;
			}
		}

		/// <summary>
		/// The group name is derived from the entry type.
		/// </summary>
		public FOGEpanetResultEntriesCollection MakeHeaderSelection(string id, fogEpanetResultType entryType)
		{
			return MakeHeaderSelection(id, entryType, FOGEpanetResultsHeader.GetGroupNameByType(entryType));
		}

		public FOGEpanetResultEntriesCollection MakeHeaderSelection(string[] ids, fogEpanetResultType entryType)
		{
			return MakeHeaderSelection(ids, entryType, FOGEpanetResultsHeader.GetGroupNameByType(entryType));
		}

		public FOGEpanetResultEntriesCollection MakeHeaderSelection(string id, fogEpanetResultType entryType, string groupName)
		{
			string[] ids = new[] { id };
			return MakeHeaderSelection(ids, entryType, groupName);
		}

		public FOGEpanetResultEntriesCollection MakeHeaderSelection(string id, fogEpanetResultType[] entryTypes, string groupName)
		{
			return ResultsDescription.GetEntries(id, entryTypes, groupName);
		}

		public FOGEpanetResultEntriesCollection MakeHeaderSelection(string[] ids, fogEpanetResultType entryType, string groupName)
		{
			// The header is null until a file has been loaded.
			if (ResultsDescription == null)
			{
				return null;
			}
			return ResultsDescription.GetEntries(ids, entryType, groupName);
		}

		/// <summary>
		/// Callers dispose the result around their reads. It is null when the cache is full, and
		/// using(null) is allowed in C#. Fire flow always gets a fresh fire-flow reader.
		/// </summary>
		public IDisposable PrepareResultsReading()
		{
			if (SimulationType == FOGEpanetSimulationType.FireFlow)
			{
				m_fireFlowBinaryResultReader = new EpanetFireflowResultsReader(DataPath);
				return m_fireFlowBinaryResultReader.PrepareResultsReading();
			}

			if (!m_resultCache.FullCache)
			{
				m_binaryResultReader = new FOGEpanetResultFileReader(DataPath);
				return m_binaryResultReader.PrepareResultsReading();
			}
			
			m_binaryResultReader = null;
			return null;
		}

		#endregion

		/// <summary>
		/// A binary file is confirmed by its magic value, a fire-flow file by extension only. Any
		/// exception, such as an unreadable file, yields false.
		/// </summary>
		public static bool IsEpanetResultFile(string fileName)
		{
			bool result = false;
			try
			{
				if (File.Exists(fileName))
				{
					if (IsBinaryResultFile(fileName))
					{
						FileStream stream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
						using (BinaryReader reader = new BinaryReader(stream, Encoding.Default))
						{
							int magicNumber = reader.ReadInt32();
							result = (EpanetSimulationResults.MAGIC_NUMDER == magicNumber);
							reader.Close();
						}
					}
					else if (IsFireFlowResultFile(fileName))
					{
						result = true;
					}
				}
			}
			catch (Exception)
			{
			}
			return result;
		}

		public static bool IsBinaryResultFile(string fileName)
		{
			try
			{
				// Path.GetExtension includes the dot, so ".OUT" and ".out" both match. A null name
				// makes ext null, and the resulting exception is caught and gives false.
				string ext = Path.GetExtension(fileName);
				return ext.EndsWith(GENERAL_OUTPUT_FILE_EXTENSION, StringComparison.OrdinalIgnoreCase);
			}
			catch (Exception)
			{
			}
			return false;
		}

		public static bool IsFireFlowResultFile(string fileName)
		{
			try
			{
				string ext = Path.GetExtension(fileName);
				return ext.EndsWith(FIRE_FLOW_OUTPUT_BINARY_FILE_EXTENSION, StringComparison.OrdinalIgnoreCase)
					|| ext.EndsWith(FIRE_FLOW_OUTPUT_XML_FILE_EXTENSION, StringComparison.OrdinalIgnoreCase);
			}
			catch (Exception)
			{
			}
			return false;
		}

		private const int MAGIC_NUMDER = 516114521;

		/// <summary>
		/// Directory.GetFiles throws if the folder is missing. The status report is the first .rpt
		/// file whose name ends with neither the energy nor the reaction suffix.
		/// </summary>
		public string GetStatusReportPath(string resultsDirectory)
		{
			if (string.IsNullOrEmpty(resultsDirectory))
			{
				return null;
			}

			var fileList = Directory.GetFiles(resultsDirectory, "*." + REPORT_FILE_EXTENSION, SearchOption.TopDirectoryOnly);
			return fileList.FirstOrDefault(fileName => !IsEnergyReportFile(fileName) && !IsReactionReportFile(fileName));
		}

		public string GetEnergyReportPath(string resultsDirectory)
		{
			if (string.IsNullOrEmpty(resultsDirectory))
			{
				return null;
			}

			var fileList = Directory.GetFiles(resultsDirectory, "*." + REPORT_FILE_EXTENSION, SearchOption.TopDirectoryOnly);
			return fileList.FirstOrDefault(IsEnergyReportFile);
		}

		public string GetReactionReportPath(string resultsDirectory)
		{
			if (string.IsNullOrEmpty(resultsDirectory))
			{
				return null;
			}

			var fileList = Directory.GetFiles(resultsDirectory, "*." + REPORT_FILE_EXTENSION, SearchOption.TopDirectoryOnly);
			return fileList.FirstOrDefault(IsReactionReportFile);
		}

		private bool IsEnergyReportFile(string filePath)
		{
			// The name is lower-cased first, so "Run_ENERGY.rpt" also counts.
			string fileName = Path.GetFileNameWithoutExtension(filePath).ToLower();
			return fileName.EndsWith(ENERGY_REPORT_FILE_NAME_SUFFIX);
		}

		private bool IsReactionReportFile(string filePath)
		{
			string fileName = Path.GetFileNameWithoutExtension(filePath).ToLower();
			return fileName.EndsWith(REACTION_REPORT_FILE_NAME_SUFFIX);
		}

		/// <summary>
		/// Results, cache, histograms and timing are reset. The header, DataPath, Version and
		/// Description are left as they were.
		/// </summary>
		public void Clear()
		{
			m_nodesResults.Clear();
			m_linksResults.Clear();
			m_resultCache.Clear();
			m_cachedHystograms.Clear();
			m_timingData.Init();
		}

		private float ProcessCurrentValue(FOGEpanetResultEntry entry, int currentStep, float value, int timeStepsCount)
		{
			// The raw value goes to the cache before flows are made absolute. Statistics,
			// histogram and the returned value use the absolute flow.
			m_resultCache.StoreCurrent(entry, currentStep, value);
			fogEpanetResultType resultType = entry.EntryType;
			string id = entry.ParentId;

			if (IsNodeResultType(resultType))
			{
				if (!m_nodesResults.ContainsKey(id))
				{
					m_nodesResults.Add(id, new EpanetNodeResults(id));
				}
				AddToStatistics(resultType, value, timeStepsCount, m_nodesResults[id]);
			}
			else
			{
				if (!m_linksResults.ContainsKey(id))
				{
					m_linksResults.Add(id, new EpanetLinkResults(id));
				}
				if (resultType == fogEpanetResultType.LinkFlow)
				{
					value = Math.Abs(value);
				}
				AddToStatistics(resultType, value, timeStepsCount, m_linksResults[id]);
			}
			DynamicResultHystogram hystogram;
			if (!m_cachedHystograms.TryGetValue(resultType, out hystogram))
			{
				hystogram = new DynamicResultHystogram();
				m_cachedHystograms[resultType] = hystogram;
			}
			hystogram.AddValue(value);

			return value;
		}

		/// <summary>
		/// Rows follow the order of headerSelection and columns follow time steps. When the cache
		/// is not full, m_binaryResultReader must already be prepared.
		/// </summary>
		public float[,] GetAllTimeValues(FOGEpanetResultEntriesCollection headerSelection)
		{
			if (headerSelection == null || headerSelection.Count == 0)
			{
				return null;
			}
			float[,] result = null;
			try
			{
				FOGEpanetResultEntriesCollection uncachedEntries = null;
				if (!m_resultCache.FullCache)
				{
					uncachedEntries = (FOGEpanetResultEntriesCollection)m_resultCache.GetUncachedEntries(headerSelection);
				}
				// If nothing in the selection is cached, the whole selection is read from the file
				// and cached in one go.
				if (!m_resultCache.FullCache && uncachedEntries.Count == headerSelection.Count)
				{
					result = m_binaryResultReader.ReadAllTimeValues(headerSelection, ResultsDescription);
					m_resultCache.Store(headerSelection, result);
				}
				else
				{
					result = m_resultCache.Get(headerSelection);
					if (uncachedEntries != null && uncachedEntries.Count > 0)
					{
						// The rows of tempResults follow uncachedEntries. currI walks them while i
						// walks the selection, so the uncached collection must keep the
						// selection's order; for example, selection A,B,C with B uncached puts
						// temp row 0 into result row 1.
						float[,] tempResults = m_binaryResultReader.ReadAllTimeValues(uncachedEntries, ResultsDescription);
						int currI = 0;
						for (int i = 0; i < headerSelection.Count; i++)
						{
							if (uncachedEntries.ContainsEntry(headerSelection.GetEntry(i)))
							{
								for (int currJ = 0; currJ < tempResults.GetLength(1); currJ++)
								{
									result[i, currJ] = tempResults[currI, currJ];
								}
								currI++;
							}
						}
						m_resultCache.Store(uncachedEntries, tempResults);
					}
				}
			}
			catch (Exception ex)
			{
				// On error a message is shown and the result is null or partly filled.
				CommonUtils.ShowMessage(m_project.OwnerHWnd, Resources.RESULT_READING_ERROR + ex.Message, FOG.Common.Properties.Resources.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return result;
		}

		public float[] GetCurrentTimeValues(FOGEpanetResultEntriesCollection headerSelection)
		{
			// The simulation timer's current step is mapped to the nearest stored step index.
			int currIndex = m_timingData.GetNearestIndex(m_project.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStep);
			float[] result;
			float[,] values = GetAllTimeValues(headerSelection);
			if (values != null && values.Length > 0)
			{
				result = new float[values.GetLength(0)];
				for (int i = 0; i < values.GetLength(0); i++)
				{
					result[i] = values[i, currIndex];
				}
				return result;
			}
			return new float[0];
		}

		public float[] GetSingleTimeValues(FOGEpanetResultEntriesCollection headerSelection, int timeIndex)
		{
			if (headerSelection == null || headerSelection.Count == 0)
			{
				return null;
			}
			float[] result = null;
			try
			{
				FOGEpanetResultEntriesCollection uncachedEntries = null;
				if (!m_resultCache.FullCache)
				{
					uncachedEntries = (FOGEpanetResultEntriesCollection)m_resultCache.GetUncachedEntries(headerSelection);
				}
				// Unlike GetAllTimeValues, values read from the file on this path are not put into
				// the cache.
				if (!m_resultCache.FullCache && uncachedEntries.Count == headerSelection.Count)
				{
					result = m_binaryResultReader.ReadSingleTimeValues(headerSelection, ResultsDescription, timeIndex);
				}
				else
				{
					result = new float[headerSelection.Count];
					float[] tempResult = m_resultCache.GetForSingleTime(headerSelection, timeIndex);
					for (int i = 0; i < tempResult.GetLength(0); i++)
					{
						result[i] = tempResult[i];
					}
					if (uncachedEntries == null || uncachedEntries.Count == 0)
					{
						return result;
					}
					// These values fill the selection slots of uncached entries in order, the same
					// way as in GetAllTimeValues.
					float[] cachedResults = m_binaryResultReader.ReadSingleTimeValues(uncachedEntries, ResultsDescription, timeIndex);
					int currI = 0;
					for (int i = 0; i < headerSelection.Count; i++)
					{
						if (uncachedEntries.ContainsEntry(headerSelection.GetEntry(i)))
						{
							result[i] = cachedResults[currI];
							currI++;
						}
					}
				}
			}
			catch (Exception ex)
			{
				CommonUtils.ShowMessage(m_project.OwnerHWnd, Resources.RESULT_READING_ERROR + ex.Message, FOG.Common.Properties.Resources.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return result;
		}

		public float[] GetFireFlowValues(FOGEpanetResultEntriesCollection headerSelection)
		{
			if (headerSelection == null || headerSelection.Count == 0)
			{
				return null;
			}
			float[] result = null;
			try
			{
				// Needs PrepareResultsReading to have created the fire-flow reader. Failures
				// return null silently.
				result = m_fireFlowBinaryResultReader.ReadMaxTimeValues(headerSelection, ResultsDescription);
			}
			catch (Exception)
			{
			}
			return result;
		}

		public void ReadCurrentResultsByType(fogEpanetResultType resultType, ref IDictionary<string, float> currentResults)
		{
			int currIndex = m_timingData.GetNearestIndex(m_project.Structure.Simulation.ResultManager.SimulationTimer.CurrentTimeStep);
			if (m_resultCache.FullCache)
			{
				m_resultCache.ReadCurrentResultsByType(resultType, currIndex, ResultsDescription, ref currentResults);
			}
			else
			{
				// On this path the file reader is opened and disposed just for this one call.
				using (PrepareResultsReading())
				{
					m_binaryResultReader.ReadCurrentResultsByType(resultType, currIndex, ResultsDescription, ref currentResults);
				}
			}
		}

		private void AddToStatistics(fogEpanetResultType resultType, float value, int timeStepCount, EpanetLinkResults linkResult)
		{
			float max = linkResult.GetStatistics(resultType, fogEpanetStatisticParameters.Max);
			float min = linkResult.GetStatistics(resultType, fogEpanetStatisticParameters.Min);
			float average = linkResult.GetStatistics(resultType, fogEpanetStatisticParameters.Average);

			linkResult.SetStatistics(resultType, fogEpanetStatisticParameters.Max, Math.Max(max, value));
			linkResult.SetStatistics(resultType, fogEpanetStatisticParameters.Min, Math.Min(min, value));
			// The average builds up as a sum of value / timeStepCount, so it becomes the mean once
			// every step has been added. For example, 2, 4 and 6 over 3 steps give 2/3 + 4/3 + 6/3
			// = 4.
			linkResult.SetStatistics(resultType, fogEpanetStatisticParameters.Average, (average + (value / timeStepCount)));
		}

		private void AddToStatistics(fogEpanetResultType resultType, float value, int timeStepCount, EpanetNodeResults nodeResult)
		{
			float max = nodeResult.GetStatistics(resultType, fogEpanetStatisticParameters.Max);
			float min = nodeResult.GetStatistics(resultType, fogEpanetStatisticParameters.Min);
			float average = nodeResult.GetStatistics(resultType, fogEpanetStatisticParameters.Average);

			nodeResult.SetStatistics(resultType, fogEpanetStatisticParameters.Max, Math.Max(max, value));
			nodeResult.SetStatistics(resultType, fogEpanetStatisticParameters.Min, Math.Min(min, value));
			// The node overload does the division in double before narrowing to float.
			nodeResult.SetStatistics(resultType, fogEpanetStatisticParameters.Average, (average + (float)((double)value / (double)timeStepCount)));
		}

		public void ParseStatisticsCode(int code, out fogEpanetResultType resultType, out fogEpanetStatisticParameters statisticsType)
		{
			foreach (fogEpanetStatisticParameters currEnum in StatisticTypes)
			{
				// Example: a code built as (int)NodePressure | (int)Max yields Max, and XOR then
				// strips that flag to leave NodePressure.
				if ((code & (int)currEnum) > 0)
				{
					statisticsType = currEnum;
					resultType = (fogEpanetResultType)(code ^ ((int)statisticsType));
					return;
				}
			}
			// If no Max, Min or Average flag is set, the code is read as a Current statistic.
			statisticsType = fogEpanetStatisticParameters.Current;
			resultType = (fogEpanetResultType)(code ^ ((int)statisticsType));
		}

		#region Private Methods

		public static bool IsNodeResultType(fogEpanetResultType resultType)
		{
			return NodeResultTypes.Contains(resultType);
		}

		public void CreatePumpEnergy(string pumpID, float utilization, float efficiency,
			float kwattsPerMGalOrCuM, float kwatts, float peakKWatts, float costPerDay)
		{
			// Indexing throws if the pump ID is not already a loaded link, so links must be read
			// before pump energy.
			m_linksResults[pumpID].PumpEnergy = new FOGEpanetPumpEnergyResults(pumpID, utilization, efficiency,
				kwattsPerMGalOrCuM, kwatts, peakKWatts, costPerDay);
		}
		#endregion
	}
}
