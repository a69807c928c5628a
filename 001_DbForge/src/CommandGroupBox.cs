using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Devart.Shell;

/// <summary>
/// A start page group: an icon and a caption at the top, its command links below in their order,
/// and a separator image along the right edge.
/// </summary>
internal sealed class CommandGroupBox : Panel
{
    private const int CaptionHeight = 52;
    private const int SideMargin = 16;
    private readonly Bitmap icon;
    private readonly Image separator;
    private readonly int spacing;
    private readonly List<CommandLink> links = new List<CommandLink>();

    public CommandGroupBox(Bitmap icon, Image separator, int spacing)
    {
        this.icon = icon;
        this.separator = separator;
        this.spacing = spacing;
        DoubleBuffered = true;
        BackColor = Color.Transparent;
    }

    public void SetIndex(int index)
    {
        TabIndex = index;
    }

    public void SetCaption(string caption)
    {
        Text = caption;
        Invalidate();
    }

    public CommandLink AddCommand(string name, string group, string text, int order, Image image, Image hotImage)
    {
        return AddCommand(name, group, text, order, image, hotImage, null, null, 0, false);
    }

    /// <summary>
    /// Adds a link to a command; with listFiles, the provider's recent files of the extension are
    /// listed under it. Returns null when the command is not defined.
    /// </summary>
    public CommandLink AddCommand(string name, string group, string text, int order, Image image, Image hotImage,
        IRecentFileProvider provider, string extension, int imageIndex, bool listFiles)
    {
        ICommand command = ServiceManager.Commands.FindCommand(name, group);
        if (command == null)
            return null;
        CommandLink link = new CommandLink(command, text, order, image, hotImage, listFiles ? provider : null, extension);
        int index = links.FindIndex(item => item.Order > order);
        links.Insert(index < 0 ? links.Count : index, link);
        Controls.Add(link);
        return link;
    }

    /// <summary>
    /// The least height that shows the caption and every link.
    /// </summary>
    public int GetMinimalHeight()
    {
        int height = CaptionHeight;
        foreach (CommandLink link in links)
            height += link.Height + spacing;
        return height + SideMargin;
    }

    /// <summary>
    /// Places the links one under another below the caption.
    /// </summary>
    public void ArrangeLinks()
    {
        int top = CaptionHeight;
        int width = Width - SideMargin * 2 - (separator == null ? 0 : separator.Width);
        foreach (CommandLink link in links)
        {
            link.SetBounds(SideMargin, top, width, link.Height);
            top += link.Height + spacing;
        }
    }

    protected override void OnResize(System.EventArgs e)
    {
        base.OnResize(e);
        ArrangeLinks();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        if (icon != null)
            e.Graphics.DrawImage(icon, SideMargin, 10, icon.Width, icon.Height);
        using (Font font = new Font("Arial", 13f, FontStyle.Bold, GraphicsUnit.Pixel))
            TextRenderer.DrawText(e.Graphics, Text, font, new Point(SideMargin + 40, 18), Color.Black);
        if (separator != null)
            e.Graphics.DrawImage(separator, Width - separator.Width, 0, separator.Width, Height);
    }
}
