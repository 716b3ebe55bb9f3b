namespace BrineBex.RenveTia.Objects
{
    /// <summary>
    /// The open model's settings, shared by the program, the engines and the generated forms.
    /// All are null (false) while no model is open.
    /// </summary>
    public static class GlobalSystemSettings
    {
        public static string ModelFilePath { get; set; }
        public static string DatabaseName { get; set; }
        public static string ModelName { get; set; }
        public static string SystemFolderPath { get; set; }
        public static bool LogSql { get; set; }
    }
}
