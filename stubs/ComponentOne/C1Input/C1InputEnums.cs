// Plain stand-in for ComponentOne C1Input: the enumerations the designer code reads from resources.
using System;

namespace C1.Win.C1Input
{
    public enum FormatTypeEnum { DefaultFormat, UseEvent, CustomFormat, GeneralDate, LongDate, ShortDate, LongTime, ShortTime, ShortDateShortTime }

    [Flags]
    public enum FormatInfoInheritFlags { None = 0, FormatType = 1, CustomFormat = 2, NullText = 4, EmptyAsNull = 8, TrimStart = 16, TrimEnd = 32, CalendarType = 64, All = 127 }

    [Flags]
    public enum MaskInfoInheritFlags { None = 0, CaseSensitive = 1, PromptChar = 2, StoredEmptyChar = 4, SkipOptional = 8, ErrorMessage = 16, All = 31 }

    public enum ShowLiteralsEnum { FreeFormatEntry, DisplayAlways, WhileEntering }

    [Flags]
    public enum DateTimeStyleFlags { None = 0, AllowLeadingWhite = 1, AllowTrailingWhite = 2, AllowInnerWhite = 4, NoCurrentDateDefault = 8, AllowWhiteSpaces = 7 }

    [Flags]
    public enum ParseInfoInheritFlags { None = 0, CaseSensitive = 1, FormatType = 2, CustomFormat = 4, NullText = 8, EmptyAsNull = 16, ErrorMessage = 32, TrimStart = 64, TrimEnd = 128, DateTimeStyle = 256, All = 511 }

    [Flags]
    public enum PostValidationInheritFlags { None = 0, CaseSensitive = 1, ErrorMessage = 2, All = 3 }

    public enum PostValidationTypeEnum { ValuesAndIntervals, PostValidatingEvent }

    [Flags]
    public enum PreValidationInheritFlags { None = 0, CaseSensitive = 1, ErrorMessage = 2, TrimStart = 4, TrimEnd = 8, All = 15 }

    [Flags]
    public enum RegexOptionFlags { None = 0, IgnoreCase = 1, Multiline = 2, Singleline = 4 }

    public enum PreValidationTypeEnum { ExactList, Wildcards, RegularExpression, PreValidatingEvent }
}
