/*
 * Builds the product start page on StartPageBase. The constructor loads the shared layout and adds
 * header links, an optional purchase link and a feedback link, then creates three command groups
 * inside one panel. OnResize centres the groups horizontally and stretches them to the available
 * height. MinWidth and MinHeight feed the base class's scroll sizing. A private helper keeps the
 * recent-file provider and the report command, so the Design action of a recent report can reopen
 * it in the designer.
 */
using Devart.Shell;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

internal sealed class StartPage : StartPageBase
{
  /// <summary>
  /// Layout sizes in pixels. Three groups of GroupWidth make 780, the width that the side margin is
  /// computed against.
  /// </summary>
  private const int MinSideMargin = 20;
  private const int GroupSpacing = 5;
  private const int PanelPadding = 5;
  private const int GroupWidth = 260;
  private const int BottomMargin = 50;
  private IList<CommandGroupBox> groups;
  private Panel groupsPanel;
  private HoverLink feedbackLink;

  public StartPage()
  {
    this.BackColor = Color.White;
    // Must run first: it creates the content panel that every AddHoverLink call below adds to.
    this.InitializeLayout("header.png", "footer.png", "devart.png", AnchorStyles.Top | AnchorStyles.Right);
    IProductInfo shellProductInfo = Devart.Shell.ServiceManager.Shell.ProductInfo;
    // The help link has no URL, so its click reaches the Click handler below instead of opening a
    // browser.
    HoverLink helpLink = this.AddHoverLink(550, 20, "btn_Help.png", "btn_Help_hot.png", null, AnchorStyles.Top | AnchorStyles.Left);
    helpLink.Click += new EventHandler(StartPage.ShowHelpContents);
    this.AddHoverLink(610, 20, "btn_Support.png", "btn_Support_hot.png", shellProductInfo.GetString(ProductInfoString.SupportUrl), AnchorStyles.Top | AnchorStyles.Left);
    this.AddHoverLink(670, 20, "btn_Blog.png", "btn_Blog_hot.png", shellProductInfo.GetString(ProductInfoString.BlogUrl), AnchorStyles.Top | AnchorStyles.Left);
    this.AddHoverLink(730, 20, "btn_Forum.png", "btn_Forum_hot.png", shellProductInfo.GetString(ProductInfoString.ForumUrl), AnchorStyles.Top | AnchorStyles.Left);
    if (!((StudioApplication) (object) Devart.Shell.ServiceManager.Shell).IsProductRegistered())
    {
      // Shown only while the product is unregistered. Its left edge is set so that its right edge
      // sits 30 pixels inside the main panel.
      HoverLink buyLink = this.AddHoverLink(0, 160, "btn_Buy.png", "btn_Buy_hot.png", shellProductInfo.GetString(ProductInfoString.BuyUrl), AnchorStyles.Top | AnchorStyles.Right);
      buyLink.Left = this.GetMainPanel().Width - buyLink.Width - 30;
    }
    // Placed at the origin here. OnResize moves it vertically to the middle of the groups panel.
    this.feedbackLink = this.AddHoverLink(0, 0, "btn_Feedback.png", null, shellProductInfo.GetString(ProductInfoString.FeedbackUrl), AnchorStyles.Left);
    this.GetContentPanel().BackColor = Color.Transparent;
    this.groups = new List<CommandGroupBox>(3);
    this.CreateGroups();
  }

  protected override int MinWidth
  {
    get
    {
      return 960;
    }
  }

  /// <summary>
  /// The page needs room from the groups panel's top down to the bottom of the tallest group.
  /// </summary>
  protected override int MinHeight
  {
    get
    {
      int height = 0;
      foreach (CommandGroupBox group in this.groups)
        height = Math.Max(height, group.Height);
      return this.groupsPanel.Top + height;
    }
  }

  protected override void OnResize(EventArgs e)
  {
    base.OnResize(e);
    // Resize also fires while the base class sets the initial size, before the groups exist. This
    // guard skips layout then.
    if (this.groups == null)
      return;
    // Centres the three groups. A width of 1000 gives (1000 - 780) / 2 = 110, while a width of 700
    // gives -40, which is clamped to 20.
    int sideMargin = Math.Max((this.Width - GroupWidth * 3) / 2, MinSideMargin);
    int groupsWidth = 0;
    int groupHeight = 0;
    // All groups share one height: the space left below the groups panel, above the footer and
    // bottom margin, raised to the largest minimal height any group reports.
    foreach (CommandGroupBox group in this.groups)
    {
      int height = Math.Max(this.Height - this.groupsPanel.Top - BottomMargin - this.GetFooterHeight(), group.GetMinimalHeight());
      if (height > groupHeight)
        groupHeight = height;
    }
    for (int index = 0; index < this.groups.Count; ++index)
    {
      CommandGroupBox group = this.groups[index];
      // Groups sit side by side, 260 pixels apart, starting at the side margin.
      group.Left = GroupWidth * index + sideMargin;
      group.Size = new Size(GroupWidth, groupHeight);
      groupsWidth += group.Width + GroupSpacing;
      group.Invalidate();
    }
    // With a side margin of 110, three groups add 3 × (260 + 5) = 795, and padding adds 5, so the
    // panel is 910 wide.
    this.groupsPanel.Size = new Size(sideMargin + groupsWidth + PanelPadding, groupHeight + PanelPadding);
    this.feedbackLink.Top = this.groupsPanel.Top + (this.groupsPanel.Height - this.feedbackLink.Height) / 2;
  }

  /// <summary>
  /// Each group lays out its own command links. The base class calls this from RefreshLayout before
  /// it updates the scroll sizers.
  /// </summary>
  protected override void DoArrangeContent()
  {
    foreach (CommandGroupBox group in this.groups)
      group.ArrangeLinks();
  }

  private void CreateGroups()
  {
    RecentFileOpener recentFileOpener = new RecentFileOpener();
    Assembly entryAssembly = Assembly.GetEntryAssembly();
    this.groupsPanel = new ImagePanel();
    this.groupsPanel.Name = "pGroupBoxes";
    // Starts 30 pixels above the header's bottom edge, so the groups overlap the header image.
    this.groupsPanel.Location = new Point(0, this.GetHeaderHeight() - 30);
    this.GetContentPanel().Controls.Add(this.groupsPanel);
    // One separator bitmap is shared by the first two groups; the last group gets none.
    Bitmap separator = UrlOpener.LoadBitmap(entryAssembly, "Commands.GroupSeparator.png");
    CommandGroupBox group = this.AddGroup(Devart.DbForge.MsSql.MsSqlSR.StartPage_ExploreGroup, entryAssembly, "Commands.ExplorerGroup.png", separator, 1);
    // Arguments are the command name, category, caption or null, sort order, and the normal and
    // hot images.
    group.AddCommand("NewConnectionNew", "DbForge", null, 10, UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandAddConnection.png"), UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandAddConnection_hot.png"));
    group.AddCommand("ShowExplorerAndViewer", "DbForge", null, 20, UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandDatabaseExplorer.png"), UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandDatabaseExplorer_hot.png"));
    group.AddCommand("NewMasterDetail", "MasterDetail", null, 30, UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandMasterDetails.png"), UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandMasterDetails_hot.png"));
    group.AddCommand("FindObject", "DbForge", null, 40, UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandFindObjects.png"), UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandFindObjects_hot.png"));
    group.AddCommand("DataImportMenu", "DataImport", Devart.DbForge.StudioSR.DataImportToolCmdText, 50, UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandImportData.png"), UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandImportData_hot.png"));
    // Must be set before the commands below receive it. The as cast yields null if the documents
    // service does not implement IRecentFileProvider.
    recentFileOpener.FileProvider = Devart.Shell.ServiceManager.Documents as IRecentFileProvider;
    group = this.AddGroup(Devart.DbForge.MsSql.MsSqlSR.StartPage_AnalyseGroup, entryAssembly, "Commands.AnalyseGroup.png", separator, 2);
    group.AddCommand("NewSqlTool", "Standard", Devart.DbForge.StudioSR.OpenSqlEditorCmdText, 10, UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandSqlEditor.png"), UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandSqlEditor_hot.png"));
    group.AddCommand("NewQueryBuilderTool", "Standard", Devart.DbForge.StudioSR.DesignQueryCmdText, 20, UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandQueryBuilder.png"), UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandQueryBuilder_hot.png"));
    group.AddCommand("NewPivotGrid", "PivotGrid", Devart.DbForge.StudioSR.BuildPivotTableCmdText, 30, UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandPivotTable.png"), UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandPivotTable_hot.png"));
    // This overload also takes the recent-file provider, a file extension, a number and a flag. It
    // may return null, so file actions are added only when a link comes back.
    CommandLink compareCommand = group.AddCommand("DataComparisonNew", "DatabaseCompare", Devart.DbForge.StudioSR.CompareDataCmdText, 40, UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandDataComparer.png"), UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandDataComparer_hot.png"), recentFileOpener.FileProvider, ".dcomp", 1509, true);
    if (compareCommand != null)
      compareCommand.AddFileAction(Devart.Shell.GlossaryRes.OpenButton, 1509, null);
    group = this.AddGroup(Devart.DbForge.MsSql.MsSqlSR.StartPage_ReportGroup, entryAssembly, "Commands.ReportGroup.png", null, 3);
    group.AddCommand("NewReportWizard", "DataReport", Devart.DbForge.StudioSR.DesignNewReportCmdText, 10, UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandNewReport.png"), UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandNewReport_hot.png"));
    // Kept in the opener so that OpenInDesigner can later read the report command's last item.
    recentFileOpener.OpenReportCommand = group.AddCommand("OpenReport", "DataReport", null, 20, UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandOpenReport.png"), UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandOpenReport_hot.png"), recentFileOpener.FileProvider, ".rdb", 1023, true);
    if (recentFileOpener.OpenReportCommand != null)
    {
      // Design is the only file action here with its own handler, which routes through the opener
      // to the file provider.
      recentFileOpener.OpenReportCommand.AddFileAction("Design", 1343, new EventHandler(recentFileOpener.OpenInDesigner));
      recentFileOpener.OpenReportCommand.AddFileAction("View", 1344, null);
    }
    group.AddCommand("ExportDataMenu", "DataEditor", Devart.DbForge.StudioSR.ExportDataToFileCmdText, 30, UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandExportData.png"), UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandExportData_hot.png"));
  }

  /// <summary>
  /// Creates a group from its header image, the shared separator and the value 14, then names it by
  /// index. It is added both to the groups panel and to the list OnResize lays out; list order is
  /// left-to-right order.
  /// </summary>
  private CommandGroupBox AddGroup(string caption, Assembly assembly, string imageName, Image separatorImage, int index)
  {
    CommandGroupBox group = new CommandGroupBox(UrlOpener.LoadBitmap(assembly, imageName), separatorImage, 14);
    group.Name = "commandsGroupBox" + index;
    group.SetIndex(index);
    group.SetCaption(caption);
    group.Top = 0;
    this.groupsPanel.Controls.Add(group);
    this.groups.Add(group);
    return group;
  }

  /// <summary>
  /// Handler for the help link. It runs the ShowContents command of the Help category.
  /// </summary>
  private static void ShowHelpContents(object sender, EventArgs e)
  {
    Devart.Shell.ServiceManager.Commands.InvokeCommand("ShowContents", "Help", null);
  }

  /// <summary>
  /// Shares state between CreateGroups and the Design file action of the report command.
  /// </summary>
  private sealed class RecentFileOpener
  {
    public IRecentFileProvider FileProvider;
    public CommandLink OpenReportCommand;

    public RecentFileOpener()
    {
    }

    /// <summary>
    /// Opens the path of the report command's last item in Design mode. Both fields must already be
    /// set by CreateGroups when this runs.
    /// </summary>
    public void OpenInDesigner(object sender, EventArgs e)
    {
      this.FileProvider.OpenRecentFile(this.OpenReportCommand.GetLastItem().GetPath(), "Design");
    }
  }
}
