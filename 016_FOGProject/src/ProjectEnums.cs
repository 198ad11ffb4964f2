/*
 * Groups the enums for building dialogs and tracking row edits, and each one gives explicit values
 * that start at 0.
 */
namespace FOG.Project {
    internal enum fogDialogCalendarType {
        None = 0,
        Date = 1,
        Time = 2
    }

    /// <summary>
    /// Lists the data types that a dialog table value can take, numbered 0 to 4.
    /// </summary>
    internal enum fogDialogTableDataType {
        DataTypeSmallInt = 0,
        DataTypeInt = 1,
        DataTypeDouble = 2,
        DataTypeSingle = 3,
        DataTypeString = 4
    }

    /// <summary>
    /// Zero is the Unknown member here and in the event enum below, so an unset value reads as
    /// Unknown.
    /// </summary>
    public enum fogDialogTypeDependence {
        fogDialogTypeDependenceUnknown = 0,
        fogDialogTypeDependenceEnabled = 1
    }
    
    public enum fogDialogTypeEvent {
        fogDialogTypeEventUnknown = 0,
        fogDialogTypeEventClicked = 1,
        fogDialogTypeEventChecked = 2,
        fogDialogTypeEventIndexChanged = 3
    }
    
    /// <summary>
    /// Values 0 to 5 name the kinds of control, and 6 is the empty view type.
    /// </summary>
    public enum fogDialogViewType {
        fogDialogComboBox = 0,
        fogDialogTextBox = 1,
        fogDialogCheckBox = 2,
        fogDialogButton = 3,
        fogDialogCalendar = 4,
        fogDialogAdvTextBox = 5,
        fogDialogViewTypeEmpty = 6
    }
    
    /// <summary>
    /// Zero is None and is kept apart from NonChanged (1), so the default enum value can be told
    /// apart from a row that has not changed.
    /// </summary>
    internal enum fogRowEditStatus {
        fogRowEditStatusNone = 0,
        fogRowEditStatusNonChanged = 1,
        fogRowEditStatusChanged = 2,
        fogRowEditStatusAdded = 3,
        fogRowEditStatusDeleted = 4
    }
}
