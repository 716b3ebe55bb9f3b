/*
 * Names the categories a log entry can belong to, such as errors or SQL.
 */
using BrineBex.RenveTia.Objects;

namespace BrineBex.RenveTia.Logs
{
    public enum LogType
    {
        Error,
        Warning,
        Transaction,
        Activity,
        Sql,
        DataTransfer
    }
}
