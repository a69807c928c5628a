/*
 * An image panel that acts as a link. On hover it shows a hand cursor and swaps in an optional
 * hover image, keeping the normal image so it can be restored when the mouse leaves. On click it
 * opens its URL. Setting Hovered pins the hot state, so mouse enter and leave stop changing it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class HoverLink : ImagePanel
{
  private Image originalImage;
  private bool hovered;
  private string url;
  private Image hoverImage;

  public HoverLink()
  {
  }

  public string GetUrl()
  {
    return this.url;
  }

  public void SetUrl(string value)
  {
    this.url = value;
  }

  public Image GetHoverImage()
  {
    return this.hoverImage;
  }

  public void SetHoverImage(Image value)
  {
    this.hoverImage = value;
  }

  public bool GetHovered()
  {
    return this.hovered;
  }

  public void SetHovered(bool value)
  {
    this.hovered = value;
    this.ApplyHoverState(this.hovered);
  }

  /// <summary>
  /// originalImage is non-null only while the hover image is shown, so repeated calls with the same
  /// value change nothing more than the cursor.
  /// </summary>
  internal void ApplyHoverState(bool hot)
  {
    if (hot)
    {
      this.Cursor = Cursors.Hand;
      if (this.originalImage == null && this.GetHoverImage() != null)
      {
        this.originalImage = this.GetImage();
        this.SetImage(this.GetHoverImage());
      }
    }
    else
    {
      this.Cursor = Cursors.Default;
      if (this.originalImage == null)
        return;
      this.SetImage(this.originalImage);
      this.originalImage = null;
    }
  }

  protected override void OnMouseEnter(EventArgs e)
  {
    if (this.Enabled && !this.hovered)
      this.ApplyHoverState(true);
    base.OnMouseEnter(e);
  }

  protected override void OnMouseLeave(EventArgs e)
  {
    if (this.Enabled && !this.hovered)
      this.ApplyHoverState(false);
    base.OnMouseLeave(e);
  }

  protected override void OnClick(EventArgs e)
  {
    // With no URL the base click runs, so attached Click handlers fire only for links without a
    // URL.
    if (!string.IsNullOrEmpty(this.GetUrl()))
    {
      if (this.GetUrl().StartsWith("mailto:", StringComparison.OrdinalIgnoreCase))
        UrlOpener.StartBrowser(this.GetUrl());
      else
        UrlOpener.OpenUrl(this.GetUrl());
    }
    else
      base.OnClick(e);
  }
}
