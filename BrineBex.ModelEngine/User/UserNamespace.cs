namespace BrineBex.ModelEngine.User
{
    /// <summary>
    /// Holds the engine's user-side types; the generated Formations form imports the namespace,
    /// which needs none yet (its settings come from BrineBex.RenveTia.Objects.GlobalSystemSettings).
    /// </summary>
    public static class UserNamespace
    {
    }
}
