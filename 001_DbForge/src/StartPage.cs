using Devart.Shell;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

internal sealed class StartPage : StartPageBase
{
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
    this.InitializeLayout("header.png", "footer.png", "devart.png", AnchorStyles.Top | AnchorStyles.Right);
    IProductInfo shellProductInfo = Devart.Shell.ServiceManager.Shell.ProductInfo;
    HoverLink helpLink = this.AddHoverLink(550, 20, "btn_Help.png", "btn_Help_hot.png", (string) null, AnchorStyles.Top | AnchorStyles.Left);
    helpLink.Click += new EventHandler(StartPage.ShowHelpContents);
    this.AddHoverLink(610, 20, "btn_Support.png", "btn_Support_hot.png", shellProductInfo.GetString((ProductInfoString) 13), AnchorStyles.Top | AnchorStyles.Left);
    this.AddHoverLink(670, 20, "btn_Blog.png", "btn_Blog_hot.png", shellProductInfo.GetString((ProductInfoString) 17), AnchorStyles.Top | AnchorStyles.Left);
    this.AddHoverLink(730, 20, "btn_Forum.png", "btn_Forum_hot.png", shellProductInfo.GetString((ProductInfoString) 16), AnchorStyles.Top | AnchorStyles.Left);
    if (!((StudioApplication) (object) Devart.Shell.ServiceManager.Shell).IsProductRegistered())
    {
      HoverLink buyLink = this.AddHoverLink(0, 160, "btn_Buy.png", "btn_Buy_hot.png", shellProductInfo.GetString((ProductInfoString) 15), AnchorStyles.Top | AnchorStyles.Right);
      buyLink.Left = this.GetMainPanel().Width - buyLink.Width - 30;
    }
    this.feedbackLink = this.AddHoverLink(0, 0, "btn_Feedback.png", (string) null, shellProductInfo.GetString((ProductInfoString) 19), AnchorStyles.Left);
    this.GetContentPanel().BackColor = Color.Transparent;
    this.groups = (IList<CommandGroupBox>) new List<CommandGroupBox>(3);
    this.CreateGroups();
  }

  protected override int MinWidth
  {
    get
    {
      return 960;
    }
  }

  protected override int MinHeight
  {
    get
    {
      int num = 0;
      foreach (CommandGroupBox group in this.groups)
        num = Math.Max(num, group.Height);
      return this.groupsPanel.Top + num;
    }
  }

  protected override void OnResize(EventArgs e)
  {
    base.OnResize(e);
    if (this.groups == null)
      return;
    int num1 = GroupWidth;
    int num2 = Math.Max((this.Width - num1 * 3) / 2, MinSideMargin);
    int num3 = 0;
    int num4 = 0;
    foreach (CommandGroupBox group in this.groups)
    {
      int num5 = Math.Max(this.Height - this.groupsPanel.Top - BottomMargin - this.GetFooterHeight(), group.GetMinimalHeight());
      if (num5 > num4)
        num4 = num5;
    }
    for (int index = 0; index < this.groups.Count; ++index)
    {
      CommandGroupBox group = this.groups[index];
      group.Left = num1 * index + num2;
      group.Size = new Size(num1, num4);
      num3 += group.Width + 5;
      group.Invalidate();
    }
    this.groupsPanel.Size = new Size(num2 + num3 + 5, num4 + 5);
    this.feedbackLink.Top = this.groupsPanel.Top + (this.groupsPanel.Height - this.feedbackLink.Height) / 2;
  }

  protected override void DoArrangeContent()
  {
    foreach (CommandGroupBox group in this.groups)
      group.ArrangeLinks();
  }

  private void CreateGroups()
  {
    RecentFileOpener recentFileOpener = new RecentFileOpener();
    Assembly entryAssembly = Assembly.GetEntryAssembly();
    this.groupsPanel = (Panel) new ImagePanel();
    this.groupsPanel.Name = "pGroupBoxes";
    this.groupsPanel.Location = new Point(0, this.GetHeaderHeight() - 30);
    this.GetContentPanel().Controls.Add((Control) this.groupsPanel);
    Bitmap bitmap = UrlOpener.LoadBitmap(entryAssembly, "Commands.GroupSeparator.png");
    CommandGroupBox group = this.AddGroup(Devart.DbForge.MsSql.MsSqlSR.StartPage_ExploreGroup, entryAssembly, "Commands.ExplorerGroup.png", (Image) bitmap, 1);
    group.AddCommand("NewConnectionNew", "DbForge", (string) null, 10, (Image) UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandAddConnection.png"), (Image) UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandAddConnection_hot.png"));
    group.AddCommand("ShowExplorerAndViewer", "DbForge", (string) null, 20, (Image) UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandDatabaseExplorer.png"), (Image) UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandDatabaseExplorer_hot.png"));
    group.AddCommand("NewMasterDetail", "MasterDetail", (string) null, 30, (Image) UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandMasterDetails.png"), (Image) UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandMasterDetails_hot.png"));
    group.AddCommand("FindObject", "DbForge", (string) null, 40, (Image) UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandFindObjects.png"), (Image) UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandFindObjects_hot.png"));
    group.AddCommand("DataImportMenu", "DataImport", Devart.DbForge.StudioSR.DataImportToolCmdText, 50, (Image) UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandImportData.png"), (Image) UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandImportData_hot.png"));
    recentFileOpener.FileProvider = (object) Devart.Shell.ServiceManager.Documents as IRecentFileProvider;
    group = this.AddGroup(Devart.DbForge.MsSql.MsSqlSR.StartPage_AnalyseGroup, entryAssembly, "Commands.AnalyseGroup.png", (Image) bitmap, 2);
    group.AddCommand("NewSqlTool", "Standard", Devart.DbForge.StudioSR.OpenSqlEditorCmdText, 10, (Image) UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandSqlEditor.png"), (Image) UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandSqlEditor_hot.png"));
    group.AddCommand("NewQueryBuilderTool", "Standard", Devart.DbForge.StudioSR.DesignQueryCmdText, 20, (Image) UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandQueryBuilder.png"), (Image) UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandQueryBuilder_hot.png"));
    group.AddCommand("NewPivotGrid", "PivotGrid", Devart.DbForge.StudioSR.BuildPivotTableCmdText, 30, (Image) UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandPivotTable.png"), (Image) UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandPivotTable_hot.png"));
    CommandLink compareCommand = group.AddCommand("DataComparisonNew", "DatabaseCompare", Devart.DbForge.StudioSR.CompareDataCmdText, 40, (Image) UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandDataComparer.png"), (Image) UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandDataComparer_hot.png"), recentFileOpener.FileProvider, ".dcomp", 1509, true);
    if (compareCommand != null)
      compareCommand.AddFileAction(Devart.Shell.GlossaryRes.OpenButton, 1509, (EventHandler) null);
    group = this.AddGroup(Devart.DbForge.MsSql.MsSqlSR.StartPage_ReportGroup, entryAssembly, "Commands.ReportGroup.png", (Image) null, 3);
    group.AddCommand("NewReportWizard", "DataReport", Devart.DbForge.StudioSR.DesignNewReportCmdText, 10, (Image) UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandNewReport.png"), (Image) UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandNewReport_hot.png"));
    recentFileOpener.OpenReportCommand = group.AddCommand("OpenReport", "DataReport", (string) null, 20, (Image) UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandOpenReport.png"), (Image) UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandOpenReport_hot.png"), recentFileOpener.FileProvider, ".rdb", 1023, true);
    if (recentFileOpener.OpenReportCommand != null)
    {
      recentFileOpener.OpenReportCommand.AddFileAction("Design", 1343, new EventHandler(recentFileOpener.OpenInDesigner));
      recentFileOpener.OpenReportCommand.AddFileAction("View", 1344, (EventHandler) null);
    }
    group.AddCommand("ExportDataMenu", "DataEditor", Devart.DbForge.StudioSR.ExportDataToFileCmdText, 30, (Image) UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandExportData.png"), (Image) UrlOpener.LoadBitmap(entryAssembly, "Commands.CommandExportData_hot.png"));
  }

  private CommandGroupBox AddGroup(string caption, Assembly assembly, string imageName, Image separatorImage, int index)
  {
    CommandGroupBox group = new CommandGroupBox(UrlOpener.LoadBitmap(assembly, imageName), separatorImage, 14);
    group.Name = "commandsGroupBox" + (object) index;
    group.SetIndex(index);
    group.SetCaption(caption);
    group.Top = 0;
    this.groupsPanel.Controls.Add((Control) group);
    this.groups.Add(group);
    return group;
  }

  private static void ShowHelpContents(object sender, EventArgs e)
  {
    Devart.Shell.ServiceManager.Commands.InvokeCommand("ShowContents", "Help", (object) null);
  }

  private sealed class RecentFileOpener
  {
    public IRecentFileProvider FileProvider;
    public CommandLink OpenReportCommand;

    public RecentFileOpener()
    {
    }

    public void OpenInDesigner(object sender, EventArgs e)
    {
      this.FileProvider.OpenRecentFile(this.OpenReportCommand.GetLastItem().GetPath(), "Design");
    }
  }
}
