/*
 * Describes a Windows Forms control for a named group that resets, reads and sets values field by
 * field and raises events on changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FOG.Interfaces
{
  /// <summary>
  /// Summary description for IFOGGroupObjectControl.
  /// </summary>
  public interface IFogGroupObjectControl
  {
    string GroupName { get; }

    void ResetGroupValues();

    object GetGroupValue(string field);

    /// <summary>
    /// Receives a common value with a flag telling whether all values are equal, every value keyed
    /// by integer, and average, minimum and maximum as doubles.
    /// </summary>
    void SetGroupValue(
      string field,
      object equalValue, bool isEqualValues,
      IDictionary<int, object> allValues,
      double averageValue, double minValue, double maxValue
      );

    Control GroupControl { get; }

    event ChangeGroupValueEventHandler OnChangeGroupValue;

    event EventHandler<ChangeParameterEventArgs> ParameterChangeRequested;
  }
}
