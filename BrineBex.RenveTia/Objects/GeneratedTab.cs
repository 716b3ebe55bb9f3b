/*
 * Contract for a generated tab that saves, returning an array, and reports pending changes.
 */
namespace BrineBex.RenveTia.Objects
{
    public interface GeneratedTab
    {
        object[] Save();
        bool ChangesPending();
    }
}
