/*
 * Keys for regional formatting settings: date and time formats, number symbols and grouping, time
 * zone, daylight saving, culture and week rules. Values run from 0 to 16 in declared order.
 */
namespace TeltaNia.Common.Util {
    public enum RegionalSettingKeys {
        ShortDateFormat = 0,
        LongDateFormat,
        TimeFormat,
        TimeAMString,
        TimePMString,
        DecimalCharacter,
        NumberOfDigitsAfterDecimal,
        DigitGroupingCharacter,
        NumberOfDigitsPerGrouping,
        NegativeSignCharacter,
        ListSeparatorCharacter,
        DisplayLeadingZero,
        TimeZoneInfoId,
        EnableDaylightSavingTime,
        CultureName,
        WeekNumberingRule,
        FirstDayOfWeek
    }
}
