using System;
using System.Drawing;
using System.Windows.Forms;

using BrineBex.RenveTia.Objects;
using BrineBex.ModelEngine.FolderTools;

namespace BrineBex.GeneratedForms
{
	public partial class League : UserControl
	{
	}
}
