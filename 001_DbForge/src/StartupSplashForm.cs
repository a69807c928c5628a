/*
 * Shows a modal splash dialog whose progress bar and countdown are driven by an int that packs two
 * 16-bit values. The low word is read as "total" and the high word as "value". ShowSplash opens
 * the dialog only when the low word does not exceed the minutes argument, and a static flag blocks
 * re-entry. The constructor fills in the labels and the links and sets up the progress bar from
 * the two words. Pressing the button starts a timer that counts up to the delay and then sets
 * DialogResult to OK. OnClosing cancels every other close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using Devart.Shell;

internal sealed class StartupSplashForm : SplashFormBase
{
    private System.ComponentModel.IContainer components;
    private DevExpress.XtraEditors.SimpleButton cmdContinue;
    private Label title;
    private Timer timer;
    private Label footnote;
    private LinkLabel labelLinkInfo;
    private Label labelCopyrightInfo;
    private LinkLabel linkSiteInfo;
    private Label labelCopyright;
    private Label label8;
    private Label label9;
    private PictureBox pb;
    private Label code;
    private Label account;
    private DevExpress.XtraEditors.ProgressBarControl progress;
    private int delay;
    private int elapsed;
    /// <summary>
    /// This flag is shared by ShowSplash and ShowLicenseDialogProc, and it stays true only while a
    /// dialog is open.
    /// </summary>
    private static bool fStartup = false;

    public static void ShowSplash(IProductInfo pi, int minutesUntilExpire, int flags)
    {
        if (fStartup)
            return;

        fStartup = true;
        try
        {
            // The mask keeps the low 16 bits, so flags 0x001E000A give 10, and the dialog appears
            // only when minutesUntilExpire is 10 or more. The call ShowSplash(pi, 0, 0) always
            // shows it, because 0 <= 0.
            long value = flags & 0xFFFF;

            if (value <= minutesUntilExpire)
            {
                using (StartupSplashForm dlg = new StartupSplashForm(pi, flags))
                {
                    IWindowService ws = ServiceManager.TryGetService<IWindowService>();
                    dlg.ShowDialog(ws == null ? null : ws.DialogOwner);
                }                    
            }
        }
        finally
        {
            // Resetting the flag in finally lets a later call show the dialog again, even if
            // ShowDialog threw.
            fStartup = false;
        }
    }

    public StartupSplashForm(IProductInfo pi, int flags)        
    {
        InitializeComponent();
        Localize();

        this.SuspendLayout();

        // For example, flags = (30 << 16) | 10 gives total 10 and value 30. The progress bar then
        // gets Maximum 30 and Position 20. The shift is arithmetic, so a negative flags value
        // yields a negative value.
        long total = flags & 0xFFFF;
        long value = flags >> 16;

        // With a zero low word, the account and progress controls are hidden and the code label is
        // shown instead.
        if (total == 0)
        {
            labelCopyright.Visible = false;
            account.Visible = false;
            label8.Visible = false;
            code.Visible = true;
            progress.Visible = false;
        }

        // Fonts
        labelCopyright.Font = UiFonts.BoldFont;
        code.Font = UiFonts.BoldFont;
        UiFonts.SetCyrillicFont();

        this.title.Font = new Font("Tahoma", 13.0f);
        this.progress.Font = new Font(this.progress.Font.FontFamily, 10f, FontStyle.Bold);

        this.ActiveControl = null;            

        string s = pi.GetString(ProductInfoString.AboutCopyright3);
        if (string.IsNullOrEmpty(s))
            s = GetLocalizedString("AboutCopyright2");
        labelCopyrightInfo.Text = s;

        if (pi != null)
            pb.Image = pi.GetImage(ProductImage.Logo);
        
        title.Text = pi.GetString(ProductInfoString.ProductTitle);

        title.AutoSize = true;

        linkSiteInfo.Links.Add(0, linkSiteInfo.Text.Length, pi.GetString(ProductInfoString.ProductHomepage));
        labelLinkInfo.Links.Add(0, labelLinkInfo.Text.Length, pi.GetString(ProductInfoString.CompanyHomepage));

        // The delay stays 0 unless total is positive, so then the first timer tick closes the
        // dialog and no countdown text is shown.
        if (total > 0)
            delay = 6;

        this.progress.Properties.Maximum = (int)value;
        var format = new PairFormatter((int)total, (int)value);

        this.progress.Position = (int)value - (int) total;
        this.progress.Properties.DisplayFormat.FormatType = FormatType.Custom;
        this.progress.Properties.DisplayFormat.Format = format;
        this.progress.Properties.EditFormat.FormatType = FormatType.Custom;
        this.progress.Properties.EditFormat.Format = format;

        this.ResumeLayout();
    }

    /// <summary>
    /// The logo image assigned in the constructor is disposed here, together with the container
    /// that owns the timer.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (pb.Image != null)
                pb.Image.Dispose();
            if (components != null)
                components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Returns Guid.Empty while a splash is already open. Otherwise it shows the splash with zero
    /// flags, which passes the low-word check, and returns a fresh Guid.
    /// </summary>
    private static Guid ShowLicenseDialogProc(Guid serviceId, string sProductInfo, Guid validationInfo, IProductInfo pi)
    {
        if (fStartup)
            return Guid.Empty;

        ShowSplash(pi, 0, 0);

        return Guid.NewGuid();
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
		this.cmdContinue = new DevExpress.XtraEditors.SimpleButton();
		this.title = new System.Windows.Forms.Label();
		this.linkSiteInfo = new LinkLabel();
		this.timer = new System.Windows.Forms.Timer(this.components);
		this.footnote = new System.Windows.Forms.Label();
		this.labelLinkInfo = new System.Windows.Forms.LinkLabel();
		this.labelCopyrightInfo = new System.Windows.Forms.Label();
		this.account = new System.Windows.Forms.Label();
		this.labelCopyright = new System.Windows.Forms.Label();
		this.label8 = new System.Windows.Forms.Label();
		this.pb = new System.Windows.Forms.PictureBox();
		this.label9 = new System.Windows.Forms.Label();
		this.code = new System.Windows.Forms.Label();
		this.progress = new DevExpress.XtraEditors.ProgressBarControl();
		((System.ComponentModel.ISupportInitialize)(this.progress.Properties)).BeginInit();
		this.SuspendLayout();
		// 
		// cmdContinue
		// 
		this.cmdContinue.Location = new System.Drawing.Point(176, 165);
		this.cmdContinue.Name = "button1";
		this.cmdContinue.Size = new System.Drawing.Size(75, 25);
		this.cmdContinue.TabIndex = 0;
		this.cmdContinue.TabStop = false;
		this.cmdContinue.Click += new System.EventHandler(this.cmdContinue_Click);
		// 
		// title
		// 
		this.title.AutoSize = true;
		this.title.FlatStyle = FlatStyle.System;
		this.title.Location = new System.Drawing.Point(83, 16);
		this.title.Name = "label1";
		this.title.TabIndex = 1;
		// 
		// linkSiteInfo
		//
		this.linkSiteInfo.Location = new System.Drawing.Point(82, 111);
		this.linkSiteInfo.Name = "label2";
		this.linkSiteInfo.Size = new System.Drawing.Size(250, 14);
		this.linkSiteInfo.TabStop = false;
		this.linkSiteInfo.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnLinkLabelLinkClicked);
		this.linkSiteInfo.LinkBehavior = LinkBehavior.HoverUnderline;
		this.linkSiteInfo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		// 
		// timer
		// 
		this.timer.Interval = startInterval;
		this.timer.Tick += new System.EventHandler(this.timer_Tick);
		// 
		// footnote
		// 
		this.footnote.AutoSize = true;
		this.footnote.FlatStyle = FlatStyle.System;
		this.footnote.ForeColor = System.Drawing.SystemColors.ControlText;
		this.footnote.Location = new System.Drawing.Point(260, 172);
		this.footnote.Name = "label3";
		this.footnote.Size = new System.Drawing.Size(67, 14);
		this.footnote.TabIndex = 2;
		this.footnote.Visible = false;
		// 
		// labelLinkInfo
		// 
		this.labelLinkInfo.Location = new System.Drawing.Point(82, 128);
		this.labelLinkInfo.Name = "label4";
		this.labelLinkInfo.Size = new System.Drawing.Size(250, 14);
		this.labelLinkInfo.TabStop = false;
		this.labelLinkInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		this.labelLinkInfo.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnLinkLabelLinkClicked);
		this.labelLinkInfo.LinkBehavior = LinkBehavior.HoverUnderline;
		this.labelLinkInfo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		// 
		// labelCopyrightInfo
		// 
		this.labelCopyrightInfo.AutoSize = true;
		this.labelCopyrightInfo.FlatStyle = FlatStyle.System;
		this.labelCopyrightInfo.Location = new System.Drawing.Point(82, 44);
		this.labelCopyrightInfo.Name = "label5";
		this.labelCopyrightInfo.Size = new System.Drawing.Size(250, 14);
		this.labelCopyrightInfo.TabIndex = 5;
		this.labelCopyrightInfo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		// 
		// account
		// 
		this.account.AutoSize = true;
		this.account.FlatStyle = FlatStyle.System;
		this.account.Location = new System.Drawing.Point(102, 64);
		this.account.Name = "label6";
		this.account.Size = new System.Drawing.Size(73, 14);
		this.account.TabIndex = 6;
		// 
		// labelCopyright
		// 
		this.labelCopyright.AutoSize = true;
		this.labelCopyright.FlatStyle = FlatStyle.System;
		this.labelCopyright.ForeColor = System.Drawing.Color.Red;
		this.labelCopyright.Location = new System.Drawing.Point(174, 64);
		this.labelCopyright.Name = "label7";
		this.labelCopyright.Size = new System.Drawing.Size(72, 14);
		this.labelCopyright.TabIndex = 22;
		// 
		// label8
		// 
		this.label8.AutoSize = true;
		this.label8.FlatStyle = FlatStyle.System;
		this.label8.Location = new System.Drawing.Point(246, 64);
		this.label8.Name = "label8";
		this.label8.Size = new System.Drawing.Size(79, 14);
		this.label8.TabIndex = 23;
		// 
		// pb
		// 
		this.pb.Location = new System.Drawing.Point(16, 16);
		this.pb.Name = "pictureBox1";
		this.pb.Size = new System.Drawing.Size(48, 48);
		this.pb.TabIndex = 24;
		this.pb.TabStop = false;
		// 
		// label9
		// 
		this.label9.BorderStyle = BorderStyle.Fixed3D;
		this.label9.Location = new System.Drawing.Point(9, 149);
		this.label9.Name = "label9";
		this.label9.Size = new System.Drawing.Size(408, 2);
		this.label9.TabIndex = 25;
		// 
		// code
		// 
		this.code.FlatStyle = FlatStyle.System;
		this.code.ForeColor = System.Drawing.Color.Red;
		this.code.Location = new System.Drawing.Point(82, 77);
		this.code.Name = "label10";
		this.code.Size = new System.Drawing.Size(250, 14);
		this.code.TabIndex = 26;
		this.code.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		this.code.Visible = false;
		// 
		// progress
		// 
		this.progress.Location = new System.Drawing.Point(50, 84);
		this.progress.Name = "progress1";
		this.progress.Properties.Minimum = 0;
		this.progress.Size = new System.Drawing.Size(326, 24);
		this.progress.TabIndex = 27;
		this.progress.TabStop = false;
		this.progress.Properties.LookAndFeel.Style = LookAndFeelStyle.Flat;
		this.progress.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
		this.progress.Properties.LookAndFeel.UseWindowsXPTheme = false;
		this.progress.Properties.StartColor = Color.FromArgb(0x78, 0xFF, 0x00);
		this.progress.Properties.EndColor = Color.FromArgb(0xFF, 0x5A, 0x00);
		this.progress.Properties.Appearance.BackColor = System.Drawing.SystemColors.Window;
		this.progress.Properties.Appearance.ForeColor = System.Drawing.SystemColors.WindowText;
		this.progress.Properties.Appearance.Options.UseBackColor = true;
		this.progress.Properties.Appearance.Options.UseForeColor = true;
		this.progress.Properties.ProgressViewStyle = ProgressViewStyle.Broken;
		this.progress.Properties.ShowTitle = true;
		this.progress.Properties.ReadOnly = true;
		// 
		// form1
		// 
		this.ClientSize = new System.Drawing.Size(426, 205);
		this.ControlBox = false;
		this.Controls.AddRange(new System.Windows.Forms.Control[] {
      this.label9,
      this.pb,
      this.label8,
      this.labelCopyright,
      this.account,
      this.linkSiteInfo,
      this.footnote,
      this.code,
      this.labelCopyrightInfo,
      this.labelLinkInfo,
      this.title,
      this.progress,
      this.cmdContinue});
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "form1";
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
		this.ResumeLayout(false);
	}

    private void Localize()
    {
        this.cmdContinue.Text = GetLocalizedString("Button.OK");
        title.Text = GetLocalizedString("label1.Text");
        linkSiteInfo.Text = GetLocalizedString("label2.Text");
        footnote.Text = GetLocalizedString("label3.Text");
        labelLinkInfo.Text = GetLocalizedString("label4.Text");
        account.Text = GetLocalizedString("label6.Text");
        labelCopyright.Text = GetLocalizedString("label7.Text");
        label8.Text = GetLocalizedString("");
        code.Text = GetLocalizedString("label10.Text");
        this.Text = GetLocalizedString("form1.Text");
    }

	/// <summary>
	/// The handler acts only while the footnote is hidden. It disables the button, shows the
	/// footnote only for a nonzero delay, and starts the timer.
	/// </summary>
	private void cmdContinue_Click(object sender, System.EventArgs e)
	{
        if (!footnote.Visible)
        {
            cmdContinue.Enabled = false;
            this.footnote.Visible = delay != 0;
            this.timer.Start();
        }
	}

    /// <summary>
    /// The first tick fires after startInterval. When a delay is set, the interval is then raised
    /// to stopInterval, so each later step takes about a second. With delay 6, ticks 1 to 5 show 5
    /// down to 1 remaining, and tick 6 sets OK.
    /// </summary>
    private void timer_Tick(object sender, EventArgs e)
    {
        if (delay != 0 && timer.Interval <= startInterval)
            this.timer.Interval = stopInterval;
        elapsed++;
        if (this.elapsed >= delay)
        {
            timer.Stop();
            DialogResult = DialogResult.OK;
        }
        else
        {
            footnote.Text = string.Format(ServiceManager.CultureInfo, GetLocalizedString("BuyLicense"), delay - elapsed);
            footnote.Update();
        }
    }

    /// <summary>
    /// The form has no control box, and any close attempt is refused until the timer has set
    /// DialogResult to OK.
    /// </summary>
    private void OnClosing(object sender, CancelEventArgs e)
    {
        e.Cancel = DialogResult != DialogResult.OK;
    }

    private void OnLinkLabelLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        UrlOpener.StartBrowser(e.Link.LinkData.ToString());
        e.Link.Visited = true;
    }

    /// <summary>
    /// Any failure while looking up or reading the resource yields an empty string instead of an
    /// exception.
    /// </summary>
    internal static string GetLocalizedString(string stringName)
    {
        try
        {
            return new StringResourceAttribute(PairFormatter.ResourceType, UrlOpener.GetRes(stringName)).GetValue();
        }
        catch
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Both intervals are timer milliseconds.
    /// </summary>
    private static readonly int startInterval = 1;
    private static readonly int stopInterval = 998;
}
