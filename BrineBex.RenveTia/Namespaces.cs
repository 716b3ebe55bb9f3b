namespace BrineBex.RenveTia.ClassExtensions
{
    /// <summary>
    /// Holds the library's extension methods; FolderEngine imports the namespace, which needs none yet.
    /// </summary>
    public static class Extensions
    {
    }
}

namespace BrineBex.RenveTia.Codes
{
    /// <summary>
    /// Holds the library's code tables; the main window imports the namespace, which needs none yet.
    /// </summary>
    public static class Codes
    {
    }
}
