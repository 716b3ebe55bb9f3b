/*
 * Holds a named data source's connection settings as separate strings, with a provider name that
 * defaults to "SQL".
 */
namespace BrineBex.RenveTia.Objects
{
    public class ES_R_DataSource
    {
        private string name;
        private string data_provider = "SQL";
        /// <summary>
        /// Until a caller sets them, these connection values hold the literal angle-bracketed text
        /// assigned here rather than null, so a null check will not detect an unset value.
        /// </summary>
        private string connection_data_source = "<Server>";
        private string connection_initial_catalog = "<Database>";
        private string connection_user_id = "<Uid>";
        private string connection_password = "<Pwd>";

        public string Name { get { return name; } set { name = value; } }
        public string Data_Provider
        {
            get { return data_provider; }
            set { data_provider = value; }
        }
        public string ConnectionDataSource
        {
            get { return connection_data_source; }
            set { connection_data_source = value; }
        }

        public string ConnectionInitialCatalog
        {
            get { return connection_initial_catalog; }
            set { connection_initial_catalog = value; }
        }

        public string ConnectionUserId
        {
            get { return connection_user_id; }
            set { connection_user_id = value; }
        }

        public string ConnectionPassword
        {
            get { return connection_password; }
            set { connection_password = value; }
        }
        public void LoadConnectionString(string connection_string)
        {
        }
    }
}
