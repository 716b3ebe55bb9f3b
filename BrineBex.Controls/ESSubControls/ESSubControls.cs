namespace BrineBex.Controls.ESSubControls
{
    /// <summary>
    /// Generated forms (League, Players_In_Team) import this namespace for the sub-controls they
    /// may host; none of its types is needed yet, and this keeps the import resolvable.
    /// </summary>
    public static class ESSubControlsInfo
    {
    }
}
