/*
 * Exports the times section from the first simulation row. Each option is stored as a number of
 * seconds paired with a unit column, and GetSectionText converts the seconds to that unit: days,
 * hours, minutes, seconds or a clock string. Each option is then written as a keyword line with
 * the value and upper-cased unit. The STATISTIC option has no unit column and is written as
 * stored.
 */
namespace FOG.Project.FOG4Epanet
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Text;

  using FOG.Interfaces;

  using KeyValues = System.Collections.Generic.KeyValuePair<string, string>;

  /// <summary>
  /// time section
  /// </summary>
  internal sealed class ExportedTimeSection : ExportedSection
  {
    #region Constructors

    /// <summary>
    /// constructor
    /// </summary>
    public ExportedTimeSection(ICalveNia calveNia)
      : base(
        calveNia, 
        InputSections.Times, 
        EpanetStructureConstants.Simulation.ELEMENT_NAME, 
        new[]
          {
            new FOGEpanetInpField("DURATION", 21, 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.DURATION), 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.DURATION_UNIT)), 
            new FOGEpanetInpField("HYDRAULIC TIMESTEP", 21, 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.HYDRAULIC_TIME_STEP), 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.HYDRAULIC_TIME_STEP_UNIT)), 
            new FOGEpanetInpField("QUALITY TIMESTEP", 21, 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.QUALITY_TIME_STEP), 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.QUALITY_TIME_STEP_UNIT)), 
            new FOGEpanetInpField("RULE TIMESTEP", 21, 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.RULE_TIME_STEP), 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.RULE_TIME_STEP_UNIT)), 
            new FOGEpanetInpField("PATTERN TIMESTEP", 21, 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.PATTERN_TIME_STEP), 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.PATTERN_TIME_STEP_UNIT)), 
            new FOGEpanetInpField("PATTERN START", 21, 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.PATTERN_START), 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.PATTERN_START_UNIT)), 
            new FOGEpanetInpField("REPORT TIMESTEP", 21, 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.REPORT_TIME_STEP), 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.REPORT_TIME_STEP_UNIT)), 
            new FOGEpanetInpField("REPORT START", 21, 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.REPORT_START), 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.REPORT_START_UNIT)), 
            new FOGEpanetInpField("START CLOCKTIME", 21, 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.START_CLOCK_TIME), 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.START_CLOCK_TIME_UNIT)), 
            new FOGEpanetInpField("STATISTIC", 21, 
              new KeyValues(EpanetStructureConstants.Simulation.ELEMENT_NAME, EpanetStructureConstants.Simulation.STATISTIC)), 
          })
    {
      // GetSectionText writes only the option lines, so the caption flag is turned off.
      this.WriteSectionCaption = false;
      this.m_queryFiltersData.Clear();
      // A single unconditional filter on the simulation table replaces any earlier ones.
      this.m_queryFiltersData.Add(
        EpanetStructureConstants.Simulation.ELEMENT_NAME, new QueryFilterData(EpanetStructureConstants.Simulation.ELEMENT_NAME, null, null));
    }

    #endregion

    #region Public methods

    /// <summary>
    /// returns section text
    /// </summary>
    /// <returns>section text</returns>
    public override string GetSectionText()
    {
      var sb = new StringBuilder();

      // create query filter
      this.CreateQueryFilter();

      // get simulation table values
      IList<IDictionary<string, string>> simulationValues = this.GetTableValues(this.MainTableName);

      // fill fields
      if (simulationValues.Count > 0)
      {
        // Only the first simulation row is used; with no rows the method returns an empty string.
        IDictionary<string, string> rowValues = simulationValues[0];

        // foreach fog-epanet field
        foreach (var inpField in this.m_inpFields)
        {
          IList<string> keys = inpField.FOGTableFieldsNames[this.MainTableName];

          string key = keys[0];
          // Options mapped to a single column, such as STATISTIC, get an empty unit key.
          string unitKey = keys.Count > 1 ? keys[1] : string.Empty;
          // An empty or absent unit skips all conversion, and the raw value is written.
          string unit = rowValues.ContainsKey(unitKey) ? rowValues[unitKey] : string.Empty;
          string value = rowValues[key];

          // if unit type exists then we work with times
          if (!string.IsNullOrEmpty(unit))
          {
            // get double and convert to time string
            var dValue = TimeSpan.FromSeconds(
              Convert.ToDouble(string.IsNullOrEmpty(value) ? "0" : value));

            // Unit names are matched case-insensitively; an unrecognized unit leaves the raw
            // seconds in place and writes the unit as stored.
            switch (unit.ToLowerInvariant())
            {
              case "days":
                // Four decimals, e.g. 90000 seconds gives 1.0417 DAYS.
                value = Math.Round(dValue.TotalDays, 4).ToString(CultureInfo.InvariantCulture);
                break;
              case "hours":
                // Two decimals, e.g. 5400 seconds gives 1.5 HOURS.
                value = Math.Round(dValue.TotalHours, 2).ToString(CultureInfo.InvariantCulture);
                break;
              case "minutes":
                // One decimal, e.g. 90 seconds gives 1.5, and the unit keyword is shortened to
                // MIN.
                value = Math.Round(dValue.TotalMinutes, 1).ToString(CultureInfo.InvariantCulture);
                unit = "MIN";
                break;
              case "seconds":
                // Rounds to whole seconds with ties to even, e.g. 2.5 gives 2, and the unit
                // becomes SEC.
                value = ((int)Math.Round(dValue.TotalSeconds, MidpointRounding.ToEven)).ToString();
                unit = "SEC";
                break;
              case "hh:mm:ss":
              case "time (hh:mm:ss)":
              case "am":
              case "pm":
                // A DateTime built from the span's ticks keeps only the time of day in Hour,
                // Minute and Second; whole days are added back separately in the 24-hour branch.
                var d = new DateTime(dValue.Ticks);


                // if format is AM/PM then customize format and output
                if (unit.ToLowerInvariant() == "am" || unit.ToLowerInvariant() == "pm")
                {
                  // Trailing zero parts are dropped: 13:30:00 gives "hh:mm" and 1:00:00 gives
                  // "hh".
                  string format = "hh:mm:ss";
                  if (d.Second == 0)
                  {
                    if (d.Minute == 0)
                    {
                      format = "hh";
                      if (d.Hour == 0)
                      {
                        // At exactly midnight, "hh" becomes "HH", so the value is "00" rather than
                        // "12".
                        format = format.ToUpperInvariant();
                      }
                    }
                    else
                    {
                      format = "hh:mm";
                    }
                  }

                  // Uses a 12-hour clock, e.g. 13:30 gives "01:30"; the AM or PM suffix comes from
                  // the unit column, not from the time itself.
                  value = d.ToString(format);

                  unit = unit.ToUpperInvariant();
                }
                else
                {
                  // output as HH:mm:ss

                  string[] strTime = d.ToString("HH:mm:ss").Split(
                    ":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                  // Adds back whole days so hours can exceed 24, e.g. 90000 seconds is 1 day plus
                  // 1 hour, giving "25".
                  strTime[0] = Convert.ToString(dValue.Days * 24 + d.Hour);
                  if (strTime[0].Length == 1)
                  {
                    // A single-digit hour is zero-padded, e.g. 3600 seconds gives "01".
                    strTime[0] = strTime[0].PadLeft(2, Convert.ToChar("0"));
                  }

                  // Seconds are shown only when non-zero: 3600 gives "01:00" and 3661 gives
                  // "01:01:01".
                  value = d.Second == 0 ? string.Join(":", strTime, 0, 2) : string.Join(":", strTime);
                  // The clock value needs no unit, so an empty unit is written.
                  unit = string.Empty;
                }

                break;
            }
          }

          // Line layout is the alias padded to 21 characters, a tab, the value, a space, then the
          // unit in upper case, e.g. " DURATION" padded, then "24 HOURS".
          sb.AppendFormat(" {0}\t{1} {2}", inpField.Alias.PadRight(inpField.Length), value, unit.ToUpper()).AppendLine();
        }
      }

      return sb.ToString();
    }

    #endregion
  }
}
