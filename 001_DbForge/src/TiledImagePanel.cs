/*
 * Draws its background image once at the top left and takes its height from the image. When
 * TileBackground is set, OnPaint stretches a single pixel column, taken two pixels in from the
 * image's right edge, across the rest of the panel's width.
 */
using System.Drawing;
using System.Windows.Forms;

internal sealed class TiledImagePanel : Panel
{
	private bool tileBackground;

	public TiledImagePanel(Image backgroundImage)
	{
		DoubleBuffered = true;
	    BackgroundImage = backgroundImage;
	    BackgroundImageLayout = ImageLayout.None;
        Height = backgroundImage.Height;            
	}

    public bool TileBackground
    {
        get { return tileBackground; }
        set { tileBackground = value; }
    }

  protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      if (TileBackground && BackgroundImage != null)
      {
	  int widthImage = BackgroundImage.Width;
	  int heightImage = BackgroundImage.Height;
	  // For example, with a panel width of 500 and an image width of 300, width is 200. The target
	  // rectangle starts at x 300 and is 201 pixels wide, and the source column is x 298.
	  int width = Width - BackgroundImage.Width;
	  if (width > 0)
		  e.Graphics.DrawImage(BackgroundImage, new Rectangle(widthImage, 0, width + 1, heightImage), widthImage - 2,
              0, 1, heightImage, GraphicsUnit.Pixel);
      }
    }
}
