/*
 * Holds one image, sizes the panel to match it, and paints it at the top-left corner; with a null
 * image the panel stays blank.
 */
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A panel that shows one image at its own size.
/// </summary>
internal class ImagePanel : Panel
{
    private Image image;

    public ImagePanel()
    {
        DoubleBuffered = true;
    }

    public void SetImage(Image value)
    {
        image = value;
        // A null image keeps the panel's previous size, so clearing the image does not shrink the
        // panel.
        if (value != null)
            Size = value.Size;
        // A repaint is needed even when the size is unchanged, such as when a hover swaps two
        // images of the same size.
        Invalidate();
    }

    public Image GetImage()
    {
        return image;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        if (image != null)
            e.Graphics.DrawImage(image, 0, 0, image.Width, image.Height);
    }
}
