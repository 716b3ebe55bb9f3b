namespace BrineBex.Controls
{
    /// <summary>
    /// Specifies how the calendar should display dates
    /// </summary>
    public enum CalenderMode
    {
        /// <summary>
        /// Calendar displays one day
        /// </summary>
        Day,
        /// <summary>
        /// Calendar displays Monday to Friday
        /// </summary>
        WorkWeek,
        /// <summary>
        /// Calendar displays Monday to Sunday
        /// </summary>
        FullWeek,
        /// <summary>
        /// Calendar displays 31 days
        /// </summary>
        Month,
        /// <summary>
        /// Calendar displays 12 months
        /// </summary>
        Year
    }

    /// <summary>
    /// Display modes for availability views; unlike CalenderMode it has a single Week value with no
    /// work-week split.
    /// </summary>
    public enum AvailabilityMode
    {
        /// <summary>
        /// Calendar displays one day
        /// </summary>
        Day,
        /// <summary>
        /// Calendar displays one week
        /// </summary>
        Week,
        /// <summary>
        /// Calendar displays 31 days
        /// </summary>
        Month,
        /// <summary>
        /// Calendar displays 12 months
        /// </summary>
        Year
    }
}
