using System;
using System.ComponentModel;

namespace SelsaRen.Log.Classes.Data
{
    ///<summary>
    /// Grid filter on when the transactions began: a date range, a daily time range (unless the whole
    /// day is used) and the days of the week.
    ///</summary>
    public class DateTimeOptions : INotifyPropertyChanged
    {
        private const int ALL_DAYS = 0x7F;

        private bool m_useFrom;
        private bool m_useTo;
        private DateTime m_fromDateTime;
        private DateTime m_toDateTime;
        private bool m_useFromTime;
        private bool m_useToTime;
        private DateTime m_fromDailyTime;
        private DateTime m_toDailyTime;
        private bool m_useWholeDay;
        private int m_days;

        public DateTimeOptions()
        {
            Reset();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool UseFrom { get { return m_useFrom; } set { Set(ref m_useFrom, value, "UseFrom"); } }
        public bool UseTo { get { return m_useTo; } set { Set(ref m_useTo, value, "UseTo"); } }
        public DateTime FromDateTime { get { return m_fromDateTime; } set { Set(ref m_fromDateTime, value, "FromDateTime"); } }
        public DateTime ToDateTime { get { return m_toDateTime; } set { Set(ref m_toDateTime, value, "ToDateTime"); } }
        public bool UseFromTime { get { return m_useFromTime; } set { Set(ref m_useFromTime, value, "UseFromTime"); } }
        public bool UseToTime { get { return m_useToTime; } set { Set(ref m_useToTime, value, "UseToTime"); } }

        /// <summary>Start of the daily time range; only its time of day counts.</summary>
        public DateTime FromDailyTime { get { return m_fromDailyTime; } set { Set(ref m_fromDailyTime, value, "FromDailyTime"); } }

        /// <summary>End of the daily time range; only its time of day counts.</summary>
        public DateTime ToDailyTime { get { return m_toDailyTime; } set { Set(ref m_toDailyTime, value, "ToDailyTime"); } }

        public bool UseWholeDay { get { return m_useWholeDay; } set { Set(ref m_useWholeDay, value, "UseWholeDay"); } }

        /// <summary>The days of the week shown, one bit per <see cref="DayOfWeek"/> (Sunday = bit 0).</summary>
        public int Days { get { return m_days; } set { Set(ref m_days, value, "Days"); } }

        public bool UseSunday { get { return GetDay(DayOfWeek.Sunday); } set { SetDay(DayOfWeek.Sunday, value); } }
        public bool UseMonday { get { return GetDay(DayOfWeek.Monday); } set { SetDay(DayOfWeek.Monday, value); } }
        public bool UseTuesday { get { return GetDay(DayOfWeek.Tuesday); } set { SetDay(DayOfWeek.Tuesday, value); } }
        public bool UseWednesday { get { return GetDay(DayOfWeek.Wednesday); } set { SetDay(DayOfWeek.Wednesday, value); } }
        public bool UseThursday { get { return GetDay(DayOfWeek.Thursday); } set { SetDay(DayOfWeek.Thursday, value); } }
        public bool UseFriday { get { return GetDay(DayOfWeek.Friday); } set { SetDay(DayOfWeek.Friday, value); } }
        public bool UseSaturday { get { return GetDay(DayOfWeek.Saturday); } set { SetDay(DayOfWeek.Saturday, value); } }

        /// <summary>No date or time limit: the whole day of every day of the week.</summary>
        public void Reset()
        {
            DateTime today = DateTime.Today;
            UseFrom = false;
            UseTo = false;
            FromDateTime = today;
            ToDateTime = today.AddDays(1).AddTicks(-1);
            UseFromTime = false;
            UseToTime = false;
            FromDailyTime = today;
            ToDailyTime = today.AddDays(1).AddTicks(-1);
            UseWholeDay = true;
            Days = ALL_DAYS;
        }

        /// <summary>True when the time is inside the date range.</summary>
        public bool PassesDate(DateTime time)
        {
            return (!m_useFrom || time >= m_fromDateTime) && (!m_useTo || time <= m_toDateTime);
        }

        /// <summary>True when the time of day is inside the daily time range.</summary>
        public bool PassesTime(DateTime time)
        {
            if (m_useWholeDay)
                return true;
            return (!m_useFromTime || time.TimeOfDay >= m_fromDailyTime.TimeOfDay)
                && (!m_useToTime || time.TimeOfDay <= m_toDailyTime.TimeOfDay);
        }

        /// <summary>True when the day of the week is one of the days shown.</summary>
        public bool PassesDay(DateTime time)
        {
            return GetDay(time.DayOfWeek);
        }

        public bool CompareTo(DateTimeOptions other)
        {
            return m_useFrom == other.m_useFrom && m_useTo == other.m_useTo && m_fromDateTime == other.m_fromDateTime
                && m_toDateTime == other.m_toDateTime && m_useFromTime == other.m_useFromTime
                && m_useToTime == other.m_useToTime && m_fromDailyTime == other.m_fromDailyTime
                && m_toDailyTime == other.m_toDailyTime && m_useWholeDay == other.m_useWholeDay && m_days == other.m_days;
        }

        public void CopyTo(DateTimeOptions destination)
        {
            destination.UseFrom = m_useFrom;
            destination.UseTo = m_useTo;
            destination.FromDateTime = m_fromDateTime;
            destination.ToDateTime = m_toDateTime;
            destination.UseFromTime = m_useFromTime;
            destination.UseToTime = m_useToTime;
            destination.FromDailyTime = m_fromDailyTime;
            destination.ToDailyTime = m_toDailyTime;
            destination.UseWholeDay = m_useWholeDay;
            destination.Days = m_days;
        }

        private bool GetDay(DayOfWeek day)
        {
            return (m_days & (1 << (int)day)) != 0;
        }

        private void SetDay(DayOfWeek day, bool value)
        {
            Days = value ? m_days | (1 << (int)day) : m_days & ~(1 << (int)day);
        }

        private void Set<T>(ref T field, T value, string propertyName)
        {
            // Only a real change raises the event.
            if (Equals(field, value))
                return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
