/*
 * Drives the studio's start page through the Studio harness. Each test starts the studio with
 * files on its command line, waits for the connection prompt, cancels it and then checks the start
 * page in the main window. The checks cover the hover links and the addresses they open, the three
 * command groups and the commands behind their links, the recent-file items with their actions,
 * and how the page lays out its groups at two window sizes. Opened links are read back through
 * Studio.OpenedLinks, and opened documents through the tab titles from Tabs.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Devart.Shell;
using Xunit;

public class StartPageTests : StudioTest
{
    /// <summary>Starts the studio with files, leaves the connection prompt and runs the test on the start page, which always has its footer.</summary>
    private static void WithStartPage(string files, Action<StartPage> test)
    {
        // The step returns false until the connection prompt appears, so the harness retries it on
        // each tick. Returning true after the test makes the harness close the remaining windows.
        Studio.Run(files, () =>
        {
            Form prompt = Studio.Find<Form>("ConnectionForm");
            if (prompt == null)
                return false;
            // Setting DialogResult ends the prompt's modal loop, so the test's clicks are not
            // stuck behind it.
            prompt.DialogResult = DialogResult.Cancel;
            StartPage page = Studio.Child<StartPage>(ServiceManager.Shell.MainWindow);
            // The footer is looked up by name; the layout test below also uses its height.
            Assert.NotNull(Studio.Child<TiledImagePanel>(page, "footerPanel"));
            test(page);
            return true;
        });
    }

    private static void Click(LinkLabel link)
    {
        // Raises the protected click handler through reflection with the label's first link area,
        // so the label must hold at least one link.
        Studio.Invoke(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
    }

    [Fact]
    public void TopLinksOpenTheProductLinksAndSwapToTheirHotImages()
    {
        // The path is quoted so that a folder with spaces stays one command-line argument.
        WithStartPage("\"" + File("a.sql") + "\"", page =>
        {
            IProductInfo info = ServiceManager.Shell.ProductInfo;
            HoverLink[] links = Studio.All<HoverLink>(page).ToArray();
            string[] urls = links.Select(link => link.GetUrl()).ToArray();
            ProductInfoString[] expected = { ProductInfoString.CompanyHomepage, ProductInfoString.SupportUrl, ProductInfoString.BlogUrl, ProductInfoString.ForumUrl, ProductInfoString.BuyUrl };
            // Seven hover links are expected in this order: company homepage, one link with no
            // address (the help entry clicked below), then support, blog, forum and buy, and last
            // a feedback mail link.
            Assert.Equal(new[] { info.GetString(expected[0]), null }.Concat(expected.Skip(1).Select(name => info.GetString(name))).Concat(new[] { "mailto:feedback@example.com" }), urls);

            // Only links with an address are clicked. Both lists are compared sorted, so the order
            // in which the openings were written down does not matter.
            foreach (HoverLink link in links.Where(link => link.GetUrl() != null))
                Studio.Invoke(link, "OnClick", EventArgs.Empty);
            Assert.Equal(expected.Select(name => info.GetString(name)).Concat(new[] { "mailto:feedback@example.com" }).OrderBy(url => url), Studio.OpenedLinks().OrderBy(url => url));

            // The one link without an address opens the help contents as a new tab rather than an
            // outside address.
            Studio.Invoke(links.Single(link => link.GetUrl() == null), "OnClick", EventArgs.Empty);
            Assert.Equal("Contents", Tabs().Last());

            // Index 2 is the support link, going by the order asserted above.
            HoverLink support = links[2];
            Image image = support.GetImage();
            // Entering swaps in the hover image. Leaving must restore the very same image object,
            // which is checked by reference.
            Studio.Invoke(support, "OnMouseEnter", EventArgs.Empty);
            Assert.NotSame(image, support.GetImage());
            Assert.Same(support.GetHoverImage(), support.GetImage());
            Studio.Invoke(support, "OnMouseLeave", EventArgs.Empty);
            Assert.Same(image, support.GetImage());
        });
    }

    [Fact]
    public void GroupsListTheirCommandLinksAndRunTheirCommands()
    {
        WithStartPage("\"" + File("a.sql") + "\"", page =>
        {
            CommandGroupBox[] groups = Studio.All<CommandGroupBox>(page).ToArray();
            // Groups are found in control-tree order, which must be Explore, Analyse, Report.
            Assert.Equal(new[] { "Explore", "Analyse", "Report" }, groups.Select(group => group.Text));
            // Within each group the links are sorted by Top, so the expected list reads top to
            // bottom, group after group.
            Assert.Equal(
                new[] { "New Connection", "Database Explorer", "Master-Detail Browser", "Find Object", "Import Data", "SQL Editor", "Design Query", "Build Pivot Table", "Compare Data", "Design New Report", "Open Report", "Export Data" },
                groups.SelectMany(group => Studio.All<CommandLink>(group).OrderBy(link => link.Top)).Select(link => Studio.Child<LinkLabel>(link).Text));

            // Design Query is taken from the second group and its inner label is clicked; the
            // newest tab must be the query builder.
            CommandLink query = Studio.All<CommandLink>(groups[1]).Single(link => Studio.Child<LinkLabel>(link).Text == "Design Query");
            Click(Studio.Child<LinkLabel>(query));
            Assert.Equal("Query Builder", Tabs().Last());
        });
    }

    [Fact]
    public void RecentReportsAndComparisonsAreListedWithTheirActions()
    {
        string report = File("sales.rdb");
        string comparison = File("pair.dcomp");
        // The first run only opens a report and a comparison so that both enter the recent list;
        // the second start must still show them.
        WithStartPage("\"" + report + "\" \"" + comparison + "\"", page => { });
        WithStartPage("\"" + File("a.sql") + "\"", page =>
        {
            RecentFileItem[] files = Studio.All<RecentFileItem>(page).ToArray();
            // The comparison, given second on the command line, is listed first.
            Assert.Equal(new[] { comparison, report }, files.Select(file => file.GetPath()));
            // A comparison offers only Open, while a report offers Design and then View.
            Assert.Equal(new[] { "Open" }, Studio.All<LinkLabel>(files[0]).Select(link => link.Text));
            Assert.Equal(new[] { "Design", "View" }, Studio.All<LinkLabel>(files[1]).Select(link => link.Text));

            // Design opens a tab titled with a [Design] suffix, and View opens one with the bare
            // file name.
            Click(Studio.All<LinkLabel>(files[1]).First());
            Assert.Equal("sales.rdb [Design]", Tabs().Last());
            Click(Studio.All<LinkLabel>(files[1]).Last());
            Assert.Equal("sales.rdb", Tabs().Last());
            Click(Studio.All<LinkLabel>(files[0]).First());
            Assert.Equal("pair.dcomp", Tabs().Last());
        });
    }

    [Fact]
    public void LayoutCentresTheGroupsAndGivesThemTheRoomLeft()
    {
        WithStartPage("\"" + File("a.sql") + "\"", page =>
        {
            CommandGroupBox[] groups = Studio.All<CommandGroupBox>(page).ToArray();
            Panel groupsPanel = (Panel)groups[0].Parent;
            HoverLink feedback = Studio.All<HoverLink>(page).Last();
            // The tallest minimal height among the groups is the floor that no group may shrink
            // below.
            int least = groups.Max(group => group.GetMinimalHeight());
            foreach (Size window in new[] { new Size(1300, 1000), new Size(600, 400) })
            {
                ServiceManager.Shell.MainWindow.Size = window;
                Size size = page.Size;
                // Three 260-wide groups are centred with at least 20 at the side. For example, a
                // page 1280 wide gives (1280 - 780) / 2 = 250, while any width under 820 gives the
                // floor of 20.
                int margin = Math.Max((size.Width - 3 * 260) / 2, 20);
                // The height runs from the panel's top to 50 above the footer, but is not less
                // than least. For example, a page 900 high with panel top 200 and footer 100 gives
                // 900 - 200 - 50 - 100 = 550.
                int height = Math.Max(size.Height - groupsPanel.Top - 50 - Studio.Child<TiledImagePanel>(page, "footerPanel").Height, least);
                Assert.Equal(new[] { margin, margin + 260, margin + 520 }, groups.Select(group => group.Left));
                Assert.All(groups, group => Assert.Equal(new Size(260, height), group.Size));
                // The feedback link is centred vertically on the groups panel.
                Assert.Equal(groupsPanel.Top + (groupsPanel.Height - feedback.Height) / 2, feedback.Top);
            }

            // After RefreshLayout the page's direct children must include a 960-by-1 control and a
            // 1-wide control reaching least below the panel's top.
            page.RefreshLayout();
            Assert.Contains(page.Controls.Cast<Control>(), control => control.Size == new Size(960, 1));
            Assert.Contains(page.Controls.Cast<Control>(), control => control.Size == new Size(1, groupsPanel.Top + least));
            // Even the lowest link of the first group must fit inside the minimal height.
            CommandLink last = Studio.All<CommandLink>(groups[0]).OrderBy(link => link.Top).Last();
            Assert.True(last.Bottom <= least);
        });
    }
}
