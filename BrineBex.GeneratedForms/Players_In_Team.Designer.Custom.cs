using System;
using System.Windows.Forms;
using BrineBex.RenveTia.Objects;

namespace BrineBex.GeneratedForms
{
    public partial class Players_In_Team : UserControl
    {
    }
}
