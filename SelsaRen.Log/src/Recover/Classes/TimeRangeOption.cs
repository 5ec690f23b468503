/*
 * Time range choices, with explicit values 0, 1 and 2.
 */
namespace SelsaRen.Recover.Classes
{
    public enum TimeRangeOption
    {
        LastNHours = 0,
        TimeRange = 1,
        TimeUnknown = 2
    }
}
