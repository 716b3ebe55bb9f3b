/*
 * Contract for generated forms: a write-only parent key, saving, and a pending-changes check.
 */
using System.Windows.Forms;

using BrineBex.RenveTia.Objects;

namespace BrineBex.RenveTia.Objects
{
    public interface GeneratedForm
    {
        string ParentKey { set; }

        void Save();
        bool ChangesPending();
    }
}
