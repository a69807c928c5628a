/*
 * Base for start pages. InitializeLayout builds a docked footer, a main panel showing the header
 * image, a logo link and two sizer controls, and it must run before any content is added. Images,
 * brushes and the caption font are static: each is loaded once and shared by every instance.
 * Subclasses fill in DoFillContent and DoArrangeContent, which FillContent runs on load or after a
 * deferral. RefreshLayout then sizes the sizers to MinWidth and MinHeight, and while layout runs,
 * message 15 gets no default handling.
 */
using Devart.Shell;
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

internal abstract class StartPageBase : ToolWindowControl
{
  /// <summary>
  /// Default header height, replaced by the header image's height when that image is first loaded.
  /// </summary>
  private static int headerHeight = 92;
  private static int contentOffset;
  private static int groupBoxContentWidth;
  private static int groupBoxContentHeight;
  private static Point captionOffset = new Point(0, 14);
  private static float captionFontSize = 13f;
  private static int groupBoxSpacing = 2;
  private static int groupBoxSideMargin = 16;
  private static int groupBoxTopMargin = 43;
  private static int groupBoxBottomMargin = 16;
  private static Bitmap headerImage;
  private static Bitmap footerImage;
  private static Bitmap groupBoxImage;
  private static SolidBrush backBrush;
  private static SolidBrush whiteBrush;
  private static Font captionFont;
  private TiledImagePanel mainPanel;
  private TiledImagePanel footerPanel;
  private Control heightSizer;
  private Control widthSizer;
  private bool fillPending;
  private bool paintEnabled = true;

  public StartPageBase()
  {
  }

  protected void InitializeLayout(string headerImageName, string footerImageName, string logoImageName, AnchorStyles logoAnchor)
  {
    Size = new Size(640, 480);
    StartPageBase.contentOffset = 0;
    Assembly executingAssembly = Assembly.GetExecutingAssembly();
    // Loaded once for all instances; later pages reuse this bitmap whatever name they pass.
    if (StartPageBase.headerImage == null)
    {
      StartPageBase.headerImage = UrlOpener.LoadBitmap(executingAssembly, headerImageName);
      StartPageBase.headerHeight = StartPageBase.headerImage.Height;
    }
    // A null footer name clears the shared footer. A non-null name is ignored once a footer is
    // loaded, but a page naming a footer after a cleared one loads it again.
    if (StartPageBase.footerImage == null && footerImageName != null)
      StartPageBase.footerImage = UrlOpener.LoadBitmap(executingAssembly, footerImageName);
    else if (footerImageName == null)
      StartPageBase.footerImage = null;
    if (StartPageBase.groupBoxImage == null)
      StartPageBase.groupBoxImage = UrlOpener.LoadBitmap(executingAssembly, "groupbox.png");
    if (StartPageBase.groupBoxImage != null)
    {
      // The page background takes the colour of the top-left pixel of the group box image.
      this.BackColor = StartPageBase.groupBoxImage.GetPixel(0, 0);
      // Margins are excluded from the content area. A 292 × 300 image gives 292 - 32 = 260 wide
      // and 300 - 43 - 16 = 241 high.
      StartPageBase.groupBoxContentWidth = StartPageBase.groupBoxImage.Width - StartPageBase.groupBoxSideMargin * 2;
      StartPageBase.groupBoxContentHeight = StartPageBase.groupBoxImage.Height - StartPageBase.groupBoxTopMargin - StartPageBase.groupBoxBottomMargin;
    }
    // The brush takes the background colour of whichever page creates it first.
    if (StartPageBase.backBrush == null)
      StartPageBase.backBrush = new SolidBrush(this.BackColor);
    if (StartPageBase.whiteBrush == null)
      StartPageBase.whiteBrush = new SolidBrush(Color.White);
    if (StartPageBase.captionFont == null)
    {
      UiFonts.CreateFonts();
      StartPageBase.captionFont = new Font("Arial", StartPageBase.captionFontSize, FontStyle.Bold, GraphicsUnit.Pixel);
    }
    this.SuspendLayout();
    // The footer panel exists only when a footer image is loaded; otherwise GetFooterHeight
    // returns 0.
    if (StartPageBase.footerImage != null)
    {
      this.footerPanel = new TiledImagePanel(StartPageBase.footerImage);
      this.footerPanel.TileBackground = true;
      this.footerPanel.Name = "footerPanel";
      this.footerPanel.Location = new Point(0, 0);
      this.footerPanel.TabIndex = 1;
      this.footerPanel.TabStop = false;
      this.footerPanel.Dock = DockStyle.Bottom;
      this.Controls.Add(this.footerPanel);
    }
    this.mainPanel = new TiledImagePanel(StartPageBase.headerImage);
    this.mainPanel.Name = "panel";
    this.mainPanel.Location = new Point(0, 0);
    this.mainPanel.TabIndex = 0;
    this.mainPanel.TabStop = false;
    this.mainPanel.Dock = DockStyle.Fill;
    this.Controls.Add(this.mainPanel);
    // Must come after mainPanel is created, because AddHoverLink adds to the content panel. The
    // link is then moved so its right edge meets the main panel's right edge.
    HoverLink logoLink = this.AddHoverLink(0, 0, logoImageName, null, Devart.Shell.ServiceManager.Shell.ProductInfo.GetString(ProductInfoString.CompanyHomepage), logoAnchor);
    logoLink.Left = this.mainPanel.Width - logoLink.Width;
    this.Name = "StartPageControl";
    this.AutoScroll = true;
    this.ResumeLayout(false);
    // The sizers are 1-pixel children at the origin. RefreshLayout sets their height and width to
    // the page minimum, so AutoScroll adds scrollbars when the page is smaller than that.
    this.heightSizer = new Control(this, "");
    this.heightSizer.Width = 1;
    this.heightSizer.TabStop = false;
    this.heightSizer.Location = new Point(0, 0);
    this.heightSizer.Visible = true;
    this.widthSizer = new Control(this, "");
    this.widthSizer.Height = 1;
    this.widthSizer.TabStop = false;
    this.widthSizer.Location = new Point(0, 0);
    this.widthSizer.Visible = true;
    this.widthSizer.Width = 500;
  }

  protected override void Dispose(bool disposing)
  {
    // Nulling the static brushes lets the next InitializeLayout create new ones.
    if (disposing)
    {
      if (StartPageBase.backBrush != null)
      {
        StartPageBase.backBrush.Dispose();
        StartPageBase.backBrush = null;
      }
      if (StartPageBase.whiteBrush != null)
      {
        StartPageBase.whiteBrush.Dispose();
        StartPageBase.whiteBrush = null;
      }
    }
    base.Dispose(disposing);
  }

  protected Panel GetContentPanel()
  {
    // Throws until InitializeLayout has created the main panel.
    if (this.mainPanel == null)
      throw new InvalidOperationException("The StartPageBaseControl is not initialized. Call 'Initialize before using it.'");
    return this.mainPanel;
  }

  protected TiledImagePanel GetMainPanel()
  {
    return this.mainPanel;
  }

  protected virtual int MinWidth
  {
    get
    {
      return 500;
    }
  }

  protected virtual int MinHeight
  {
    get
    {
      return 400;
    }
  }

  protected int GetHeaderHeight()
  {
    return StartPageBase.headerHeight;
  }

  protected int GetFooterHeight()
  {
    if (this.footerPanel == null)
      return 0;
    return this.footerPanel.Height;
  }

  internal void RefreshLayout()
  {
    // The flag is reset in finally, so an exception in a subclass's arrange step still lets
    // painting resume.
    this.paintEnabled = false;
    try
    {
      this.DoArrangeContent();
      this.widthSizer.Width = this.MinWidth;
      this.heightSizer.Height = this.MinHeight;
    }
    finally
    {
      this.paintEnabled = true;
    }
  }

  protected bool IsRussianLocale()
  {
    return string.Compare(Devart.Shell.ServiceManager.Shell.LocaleInfo.TwoLetterISOLanguageName, "ru", StringComparison.InvariantCultureIgnoreCase) == 0;
  }

  private void FillContent(bool force)
  {
    // Unforced requests made while the page cannot take focus are only recorded. OnVisibleChanged
    // runs them later, forced.
    if (!force && !this.CanFocus)
    {
      this.fillPending = true;
    }
    else
    {
      this.fillPending = false;
      this.paintEnabled = false;
      try
      {
        this.DoFillContent();
        this.RefreshLayout();
      }
      finally
      {
        this.paintEnabled = true;
      }
    }
  }

  protected virtual void DoFillContent()
  {
  }

  protected virtual void DoArrangeContent()
  {
  }

  protected override void OnLoad(EventArgs e)
  {
    base.OnLoad(e);
    // Load always fills, forced, even if the page cannot take focus yet.
    this.FillContent(true);
  }

  protected override void WndProc(ref Message m)
  {
    // While paintEnabled is false, message 15 is answered with result 1 and is not passed to the
    // base handler.
    if (m.Msg == 15 && !this.paintEnabled)
      m.Result = new IntPtr(1);
    else
      base.WndProc(ref m);
  }

  /// <summary>
  /// Adds a new link at the given spot in the content panel, with images from the executing
  /// assembly. An image that fails to load is left unset, and a link without a hot image keeps its
  /// normal image on hover.
  /// </summary>
  protected HoverLink AddHoverLink(int left, int top, string imageName, string hotImageName, string url, AnchorStyles anchor)
  {
    Assembly executingAssembly = Assembly.GetExecutingAssembly();
    HoverLink link = new HoverLink();
    Bitmap image = UrlOpener.LoadBitmap(executingAssembly, imageName);
    if (image != null)
      link.SetImage(image);
    Bitmap hotImage = UrlOpener.LoadBitmap(executingAssembly, hotImageName);
    if (hotImage != null)
      link.SetHoverImage(hotImage);
    link.SetUrl(url);
    link.Left = left;
    link.Top = top;
    link.Anchor = anchor;
    this.GetContentPanel().Controls.Add(link);
    return link;
  }

  protected override void OnVisibleChanged(EventArgs e)
  {
    base.OnVisibleChanged(e);
    // Only a fill deferred by FillContent is replayed here.
    if (!this.fillPending)
      return;
    this.FillContent(true);
  }
}
