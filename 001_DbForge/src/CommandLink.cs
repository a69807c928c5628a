using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Devart.Shell;

/// <summary>
/// One command link of a start page group: its image and caption run the command; the recent
/// files of a provider may be listed under it, each with the actions added to the link.
/// </summary>
internal sealed class CommandLink : Panel
{
    private const int LinkHeight = 40;
    private const int FileHeight = 20;
    private readonly ICommand command;
    private readonly IRecentFileProvider provider;
    private readonly ImagePanel picture = new ImagePanel();
    private readonly LinkLabel caption = new LinkLabel();
    private readonly List<RecentFileItem> files = new List<RecentFileItem>();
    private RecentFileItem lastItem;

    public CommandLink(ICommand command, string text, int order, Image image, Image hotImage, IRecentFileProvider provider, string extension)
    {
        this.command = command;
        this.provider = provider;
        Order = order;
        picture.SetImage(image);
        picture.Location = new Point(0, 4);
        caption.Text = text ?? command.Text;
        caption.LinkBehavior = LinkBehavior.HoverUnderline;
        caption.SetBounds(40, 12, 180, 20);
        caption.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
        caption.LinkClicked += delegate { InvokeCommand(); };
        picture.Click += delegate { InvokeCommand(); };
        foreach (Control control in new Control[] { picture, caption })
        {
            control.MouseEnter += delegate { picture.SetImage(hotImage ?? image); };
            control.MouseLeave += delegate { picture.SetImage(image); };
        }
        Controls.AddRange(new Control[] { picture, caption });
        if (provider != null)
        {
            foreach (string file in provider.RecentFiles)
            {
                if (!file.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
                    continue;
                RecentFileItem item = new RecentFileItem(file);
                item.SetBounds(40, LinkHeight + files.Count * FileHeight, 180, FileHeight);
                files.Add(item);
                Controls.Add(item);
            }
        }
        Height = LinkHeight + files.Count * FileHeight;
    }

    internal int Order { get; private set; }

    private void InvokeCommand()
    {
        ServiceManager.Commands.InvokeCommand(command.Name, command.Group, null);
    }

    /// <summary>
    /// Adds an action to each listed file; without a handler the action opens the file.
    /// </summary>
    public void AddFileAction(string text, int imageIndex, EventHandler handler)
    {
        foreach (RecentFileItem item in files)
        {
            RecentFileItem file = item;
            file.AddAction(text, delegate
            {
                lastItem = file;
                if (handler != null)
                    handler(this, new ItemEventArgs(file));
                else
                    provider.OpenRecentFile(file.GetPath(), null);
            });
        }
    }

    /// <summary>
    /// The file that an action was last used on.
    /// </summary>
    public RecentFileItem GetLastItem()
    {
        return lastItem;
    }
}
