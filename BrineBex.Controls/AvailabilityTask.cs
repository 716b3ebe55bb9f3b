using System;
using System.Drawing;

namespace BrineBex.Controls
{
	/// <summary>
	/// Holds a contact's name, whether it is selected, and its availability tasks.
	/// </summary>
	public class AvailabilityContact
	{
		private string name;
		private bool selected;
		private AvailabilityTaskCollection tasks;

		public bool Selected
		{
			get
			{
				return selected;
			}
			set
			{
				this.selected = value;
			}
		}

		public AvailabilityTaskCollection Tasks
		{
			get
			{
				return tasks;
			}
			set
			{
				tasks = value;
			}
		}

		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}

		public AvailabilityContact(string name)
		{
			this.name = name;
			// A new contact always starts with an empty collection. The Tasks setter replaces the
			// whole collection rather than merging into it.
			this.tasks = new AvailabilityTaskCollection();
			this.selected = false;
		}
	}

	/// <summary>
	/// Stores information about an availability task.
	/// </summary>
	public class AvailabilityTask
	{
		/// <summary>
		/// Tasks that are never given a colour are drawn in this one.
		/// </summary>
		private Color color = Color.BlueViolet;
		private DateTime start;
		private DateTime end;
		private bool allDay;
		private string subject;
		private string message;

		/// <summary>
		/// Gets or sets the start time
		/// </summary>
		public DateTime Start
		{
			get
			{
				return start;
			}
			set
			{
				start = value;
			}
		}

		/// <summary>
		/// Gets or sets the end time
		/// </summary>
		public DateTime End
		{
			get
			{
				// For an all-day task the stored end is ignored and the end is the last whole
				// second of the start's day: a start at 09:30 gives 23:59:59 that same day. The
				// result has no milliseconds and an unspecified DateTimeKind.
				if (allDay)
					return new DateTime(start.Year, start.Month, start.Day, 23, 59, 59);
				return end;
			}
			set
			{
				// The value is stored but not read while AllDay is true. Only the constructor
				// checks the end against the start.
				end = value;
			}
		}

		/// <summary>
		/// Gets or sets whether it is an all day event
		/// </summary>
		public bool AllDay
		{
			get
			{
				return allDay;
			}
			set
			{
				allDay = value;
			}
		}

		/// <summary>
		/// Gets or sets information about the task.
		/// </summary>
		public string Subject
		{
			get
			{
				return subject;
			}
			set
			{
				subject = value;
			}
		}

		/// <summary>
		/// Gets or sets an optional message.
		/// </summary>
		public string Message
		{
			get
			{
				return message;
			}
			set
			{
				message = value;
			}
		}

		/// <summary>
		/// Gets or sets the color of the task.
		/// </summary>
		public Color Color
		{
			get
			{
				return color;
			}
			set
			{
				color = value;
			}
		}

		#region Initializers

		/// <summary>
		/// Initializes a new all day instance of the AvailabilityTask starting now.
		/// </summary>
		public AvailabilityTask()
			: this(DateTime.Now, "", "") { }

		/// <summary>
		/// Initializes a new all day instance of the AvailabilityTask with the specified start date.
		/// </summary>
		/// <param name="start">The start <see cref="System.DateTime"/> of the task.</param>
		public AvailabilityTask(DateTime start)
			: this(start, "", "") { }

		/// <summary>
		/// Initializes a new all day instance of the AvailabilityTask with the specified start date and subject.
		/// </summary>
		/// <param name="start">The start <see cref="System.DateTime"/> of the task.</param>
		/// <param name="subject">The information about the task.</param>
		public AvailabilityTask(DateTime start, string subject)
			: this(start, subject, "") { }

		/// <summary>
		/// Initializes a new all day instance of the AvailabilityTask with the specified start date, subject and message.
		/// </summary>
		/// <param name="start">The start <see cref="System.DateTime"/> of the task.</param>
		/// <param name="subject">The information about the task.</param>
		/// <param name="message">An optional message.</param>
		public AvailabilityTask(DateTime start, string subject, string message)
		{
			this.start = start;
			// Only the start is stored here, so the end field keeps its default of
			// DateTime.MinValue. If AllDay is later cleared without setting End, End returns that
			// value.
			this.allDay = true;
			this.subject = subject;
			this.message = message;
		}
		
		/// <summary>
		/// Initializes a new instance of the AvailabilityTask with the specified start and end dates
		/// </summary>
		/// <param name="start">The start <see cref="System.DateTime"/> of the task.</param>
		/// <param name="end">The end <see cref="System.DateTime"/> of the task.</param>
		public AvailabilityTask(DateTime start, DateTime end)
			: this(start, end, "", "") { }

		/// <summary>
		/// Initializes a new instance of the AvailabilityTask with the specified start and end dates
		/// </summary>
		/// <param name="start">The start <see cref="System.DateTime"/> of the task.</param>
		/// <param name="end">The end <see cref="System.DateTime"/> of the task.</param>
		/// <param name="subject">The information about the task.</param>
		public AvailabilityTask(DateTime start, DateTime end, string subject)
			: this(start, end, subject, "") { }

		/// <summary>
		/// Initializes a new instance of the AvailabilityTask with the specified start and end dates
		/// </summary>
		/// <param name="start">The start <see cref="System.DateTime"/> of the task.</param>
		/// <param name="end">The end <see cref="System.DateTime"/> of the task.</param>
		/// <param name="subject">The information about the task.</param>
		/// <param name="message">An optional message.</param>
		public AvailabilityTask(DateTime start, DateTime end, string subject, string message)
		{
			// Equal start and end is accepted, giving a zero-length task. CompareTo compares ticks
			// only, so the two values' DateTimeKind is not taken into account.
			if (end.CompareTo(start) < 0)
				throw new ArgumentException("End time must be equal to or after the start time");

			this.start = start;
			this.end = end;
			this.allDay = false;
			this.subject = subject;
			this.message = message;
		}
		#endregion
	}
}
