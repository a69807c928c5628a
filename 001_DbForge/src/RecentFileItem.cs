/*
 * Lists one recent file as a row: its name, cut with an ellipsis, then link actions placed left to
 * right. Clicking an action calls its handler with this row as the sender.
 */
using System;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// One recent file listed under a command link: its name and its actions.
/// </summary>
internal sealed class RecentFileItem : Panel
{
    private readonly string path;
    private int actionsLeft = 110;

    public RecentFileItem(string path)
    {
        this.path = path;
        Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
        Controls.Add(new Label { Text = Path.GetFileName(path), AutoEllipsis = true, Width = 106, Height = 18, Top = 2 });
    }

    public string GetPath()
    {
        return path;
    }

    public void AddAction(string text, EventHandler click)
    {
        LinkLabel link = new LinkLabel { Text = text, AutoSize = true, Left = actionsLeft, Top = 2 };
        link.LinkClicked += delegate { click(this, EventArgs.Empty); };
        Controls.Add(link);
        // The next action starts 6 pixels past this one. From 110, links 40 and 30 wide are placed
        // at 110 and 156.
        actionsLeft += link.PreferredWidth + 6;
    }
}
