using System.Windows.Forms;
using Devart.Shell;

/// <summary>
/// A control that the shell can host in a tool window.
/// </summary>
internal class ToolWindowControl : UserControl, IToolWindowControl
{
}
