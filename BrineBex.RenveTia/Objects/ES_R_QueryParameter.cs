/*
 * Pairs a query parameter's name with its value, both held as strings.
 */
namespace BrineBex.RenveTia.Objects
{
    public class ES_R_QueryParameter
    {
        private string name;
        private string value;

        public string Name { get { return name; } set { name = value; } }
        public string Value { get { return value; } set { this.value = value; } }
    }
}
