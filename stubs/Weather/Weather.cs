// Stand-in for the online weather web service that the Venue form calls; that service's client
// cannot be had here. It makes no network call and answers "no data" offline: current conditions
// come back as a placeholder that the form shows as "No data", and the forecast is empty.
namespace BrineBex.RenveTia.Objects
{
    /// <summary>
    /// One weather report, current or for a forecast day; every value is display text.
    /// </summary>
    public class Conditions
    {
        public string City { get; set; }
        public string Country { get; set; }
        public string Condition { get; set; }
        public string TempC { get; set; }
        public string Wind_Dir { get; set; }
        public string Wind_Mph { get; set; }
        public string Icon { get; set; }
        public string DayOfWeek { get; set; }
        public string Low { get; set; }
        public string High { get; set; }
    }

    /// <summary>
    /// Looks up the weather for a "latitude,longitude" location.
    /// </summary>
    public static class Weather
    {
        /// <summary>
        /// Never null: offline the result names the location and says "No data"; Icon is null, so
        /// the picture box stays blank.
        /// </summary>
        public static Conditions GetConditions(string location)
        {
            return new Conditions { City = location, Country = "-", Condition = "No data", TempC = "-", Wind_Dir = "-", Wind_Mph = "-" };
        }

        /// <summary>
        /// Offline there is no forecast, so the array is empty.
        /// </summary>
        public static Conditions[] GetForecast(string location)
        {
            return new Conditions[0];
        }
    }
}
