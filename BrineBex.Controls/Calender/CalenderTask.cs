using System;

namespace BrineBex.Controls.Calender
{
    /// <summary>
    /// A task shown on a calendar. It carries the same start, end, all-day, subject, message and
    /// colour as an AvailabilityTask, with the same rules.
    /// </summary>
    public class CalenderTask : AvailabilityTask
    {
        public CalenderTask() { }

        public CalenderTask(DateTime start, string subject, string message)
            : base(start, subject, message) { }

        public CalenderTask(DateTime start, DateTime end, string subject, string message)
            : base(start, end, subject, message) { }
    }
}
