/*
 * Holds a start and end moment and reports them as a whole-day count or a date string.
 */
using System;

namespace TweetProcessorContract
{
    /// <summary>
    /// A range of dates
    /// </summary>
    public class DateRange
    {
        private DateTime _from;
        public DateTime From
        {
            get { return _from; }
            set { _from = value; }
        }

        private DateTime _to;
        public DateTime To
        {
            get { return _to; }
            set { _to = value; }
        }

        public int NoOfDays
        {
            get
            {
                // Counts whole days only, truncated, so 09:00 one day to 08:00 the next gives 0;
                // it is negative when To precedes From.
                return To.Subtract( From ).Days;
            }
        }

        public override string ToString()
        {
            // Only the date parts are compared, so two times on one day print a single date.
            return ( From.Date == To.Date ) ? From.ToShortDateString() : string.Format( "{0}-{1}", From.Date.ToShortDateString(), To.Date.ToShortDateString() );
        }
    }
}
