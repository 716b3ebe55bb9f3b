/*
 * Declares folder depth levels and the table-backed fields that describe a folder definition.
 */
using System.Windows.Forms;
using BrineBex.RenveTia.Objects;

namespace BrineBex.RenveTia.Objects
{
    /// <summary>
    /// Aliases share values, so BOTTOM equals Four (3), skipping Three.
    /// </summary>
    public enum FolderLevel { One, Two, Three, Four, Level1 = One, Level2 = Two, Level3 = Three, Last = Four, TOP = One, MIDDLE = Two, BOTTOM = Four };

    public interface GenericFolderDefinition
    {
        string Name { get; set; }
        string TableName { get; set; }
        string DisplayExp { get; set; }
        string ValueExp { get; set; }
	}

}
