/*
 * Starts the studio through the Studio harness under different registry and command-line setups
 * and checks how it starts up. The cases are the start page with the licence splash, a missing
 * machine key, the saved startup action, files given on the command line, the connection prompt,
 * the property browser and the trial splash countdown. Each step runs on the studio's thread every
 * 100 ms. It returns true to have the harness close all windows, or false to keep waiting. Steps
 * that keep returning false depend on the studio ending by itself, for example after the splash's
 * OK, because reaching the timeout fails the run. A tampered product info is checked in a separate
 * process.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Devart.DbForge;
using Devart.DbForge.Studio;
using Devart.Shell;
using Microsoft.Win32;
using Xunit;

public class StudioTests : StudioTest
{
    [Fact]
    public void StartShowsTheStartPageThenTheLicenceSplashEndsIt()
    {
        // The studio's own assembly must pass the integrity check with the default product info,
        // and the core library's assembly must fail it.
        Assert.True(LaunchValidator.CheckIntegrity(typeof(Program).Assembly, new DefaultProductInfo()));
        Assert.False(LaunchValidator.CheckIntegrity(typeof(object).Assembly, new DefaultProductInfo()));
        bool seen = false;
        IToolWindow startPage = null;
        // The checks run once, on the first tick that finds the splash; after that, the seen flag
        // makes every tick return false until the studio ends.
        Studio.Run("", () =>
        {
            StartupSplashForm splash = Studio.Find<StartupSplashForm>();
            if (splash == null || seen)
                return false;
            seen = true;
            // The start page is registered as a tool window of type ObjectExplorerWindow, forced
            // tabbed and made active.
            startPage = ServiceManager.Windows.FindToolWindow(WindowIds.StartPage);
            Assert.IsType<ObjectExplorerWindow>(startPage);
            Assert.Same(startPage, ServiceManager.Windows.ActiveWindow);
            Assert.True(((ObjectExplorerWindow)startPage).ForceTabbedOnLoad);
            Assert.Equal(new[] { "Start Page" }, Tabs());
            Assert.IsType<StartPage>(Studio.Child<StartPage>(ServiceManager.Shell.MainWindow));
            // label10 is shown and the progress bar hidden here, which is the reverse of the
            // days-left splash tested further down.
            Assert.True(Studio.Child<Label>(splash, "label10").Visible);
            Assert.False(Studio.Child<DevExpress.XtraEditors.ProgressBarControl>(splash).Visible);
            // The product is unregistered. The OK below ends the run, and afterwards the main
            // window must be hidden.
            Assert.False(((StudioApplication)ServiceManager.Shell).IsProductRegistered());
            Studio.ClickOk(splash);
            return false;
        });
        Assert.True(seen);
        Assert.False(ServiceManager.Shell.MainWindow.Visible);
    }

    [Fact]
    public void WithoutTheMachineKeyTheStudioSaysSoAndEnds()
    {
        // Reading Root may start the studio once, so it is read while the machine key still
        // exists.
        string key = Studio.Root + "Options\\";
        Registry.LocalMachine.DeleteSubKeyTree(key);
        string message = null;
        try
        {
            Studio.Run("", () =>
            {
                Form form = Studio.Find<Form>("MessageForm");
                // The message check ensures that only the first message form is read and clicked.
                if (form != null && message == null)
                {
                    message = Studio.Child<Label>(form, "message").Text;
                    Studio.ClickOk(form);
                }
                return false;
            });
        }
        finally
        {
            // The key is recreated in finally so that later tests find it even when the run fails.
            Registry.LocalMachine.CreateSubKey(key).Close();
        }
        Assert.Equal(ErrorsRes.AppStartupFailed, message);
        // No window service exists after the failed start.
        Assert.Null(ServiceManager.Windows);
    }

    /// <summary>
    /// Only NewDataComparison skips the licence splash and opens a named document. The other two
    /// show the splash, and their null document means no tab may count as one.
    /// </summary>
    [Theory]
    [InlineData(StartupAction.NewDataComparison, "New Data Comparison", false)]
    [InlineData(StartupAction.NewQuery, null, true)]
    [InlineData(StartupAction.OpenProject, null, true)]
    public void FirstIdleFollowsTheStartupAction(StartupAction action, string document, bool licenceChecked)
    {
        Studio.SetStartupAction(action);
        bool splash = false;
        string[] tabs = null;
        Studio.Run("", () =>
        {
            // ClickOk returns true only when a splash was found, so the flag records that the
            // licence check appeared, and the tabs are sampled at that moment.
            if (Studio.ClickOk(Studio.Find<StartupSplashForm>()))
            {
                splash = true;
                tabs = Tabs();
            }
            // The prompt ends the run; tabs sampled here replace any taken at the splash.
            Form prompt = Studio.Find<Form>("ConnectionForm");
            if (prompt != null)
            {
                tabs = Tabs();
                prompt.DialogResult = DialogResult.Cancel;
                return true;
            }
            return false;
        });
        Assert.Equal(licenceChecked, splash);
        Assert.Equal(document != null, tabs.Contains(document));
        // OpenProject is saved back as ShowStartPage, while the other actions read back as they
        // were set.
        StartupAction saved = action == StartupAction.OpenProject ? StartupAction.ShowStartPage : action;
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Studio.Root + "Options\\Shell"))
            Assert.Equal(saved.ToString(), key.GetValue("StartupAction"));
    }

    [Fact]
    public void StartupFilesOpenInsteadAndAFailingOneLeadsToTheLicenceCheck()
    {
        string file = File("query.sql");
        bool splash = false;
        string[] tabs = null;
        // With a file given, the prompt appears with the start page and that file as the only
        // tabs.
        Studio.Run("\"" + file + "\"", () =>
        {
            Form prompt = Studio.Find<Form>("ConnectionForm");
            if (prompt == null)
                return false;
            tabs = Tabs();
            prompt.DialogResult = DialogResult.Cancel;
            return true;
        });
        Assert.Equal(new[] { "Start Page", "query.sql" }, tabs);
        // The opened file becomes the only recent file.
        Assert.Equal(new[] { file }, ServiceManager.Documents.RecentFiles);

        // Passing write false yields a path to no file. Opening it fails, the licence splash shows
        // instead, and its OK ends the run.
        Studio.Run(File("missing.sql", false), () =>
        {
            splash |= Studio.ClickOk(Studio.Find<StartupSplashForm>());
            return false;
        });
        Assert.True(splash);
    }

    [Fact]
    public void TheConnectionPromptShowsOnceAndKeepsTheConnection()
    {
        string file = File("a.sql");
        int prompts = 0;
        // Each of the two starts runs for about 3 seconds and fills in any prompt. The prompt may
        // appear only on the first start, since the connection is kept.
        for (int start = 0; start < 2; start++)
        {
            // The deadline is set before Run, so start-up time counts against it.
            DateTime end = DateTime.Now.AddSeconds(3);
            Studio.Run("\"" + file + "\"", () =>
            {
                Form prompt = Studio.Find<Form>("ConnectionForm");
                if (prompt != null)
                {
                    prompts++;
                    Studio.Child<TextBox>(prompt, "connectionString").Text = "Data Source=local";
                    Studio.ClickOk(prompt);
                }
                return DateTime.Now > end;
            });
        }
        Assert.Equal(1, prompts);
        // The connection service enumerates its connection strings, and exactly one must remain
        // after both starts.
        Assert.Equal(new[] { "Data Source=local" }, ((IEnumerable)ServiceManager.GetService<IDataConnectionService>()).Cast<string>());
    }

    [Fact]
    public void ThePropertyBrowserHidesItsDescription()
    {
        // A nullable flag is used so that a step that never ran leaves null, which Assert.False
        // rejects.
        bool? shown = null;
        Studio.Run("", () =>
        {
            shown = ((PropertyBrowserService)ServiceManager.PropertyBrowser).Grid.HelpVisible;
            // The value is read on every tick. It returns true once a splash is clicked, and the
            // harness then closes the rest.
            return Studio.ClickOk(Studio.Find<StartupSplashForm>());
        });
        Assert.False(shown);
    }

    [Fact]
    public void TheSplashWithDaysLeftCountsDownAndCloses()
    {
        DefaultProductInfo productInfo = new DefaultProductInfo();
        StartupSplashForm splash = null;
        System.Collections.Generic.HashSet<string> countdown = new System.Collections.Generic.HashSet<string>();
        string[] links = null;
        Stopwatch watch = Stopwatch.StartNew();
        // (30 << 16) | 10 packs 30 into the upper 16 bits and 10 into the lower, giving 1966090.
        // The asserts below expect the bar to show maximum 30 at position 20.
        Studio.Run(() => StartupSplashForm.ShowSplash(productInfo, 10, (30 << 16) | 10), () =>
        {
            // On every tick, the footnote's text is collected while it is visible; the set keeps
            // each countdown text once.
            Label footnote = splash == null ? null : Studio.Child<Label>(splash, "label3");
            if (footnote != null && footnote.Visible)
                countdown.Add(footnote.Text);
            // The assignment inside the condition runs the checks only on the first tick that
            // finds the splash. Later ticks only collect the countdown.
            if (splash != null || (splash = Studio.Find<StartupSplashForm>()) == null)
                return false;
            DevExpress.XtraEditors.ProgressBarControl progress = Studio.Child<DevExpress.XtraEditors.ProgressBarControl>(splash);
            Assert.True(progress.Visible);
            Assert.Equal(30, progress.Properties.Maximum);
            Assert.Equal(20, progress.Position);
            Assert.Equal("", progress.Properties.DisplayFormat.GetDisplayText(progress.Position));
            Assert.Equal("", Studio.Child<Label>(splash, "label8").Text);
            Assert.Equal("Trial Version", splash.Text);
            Assert.Equal("OK", Studio.Child<Button>(splash).Text);
            Assert.Equal(productInfo.GetString(ProductInfoString.ProductTitle), Studio.Child<Label>(splash, "label1").Text);
            Assert.False(Studio.Child<Label>(splash, "label10").Visible);
            foreach (string name in new[] { "label2", "label4" })
            {
                LinkLabel link = Studio.Child<LinkLabel>(splash, name);
                // The two link labels are clicked in order; the opened addresses must be the
                // product homepage and then the company homepage.
                Studio.Invoke(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
            }
            links = Studio.OpenedLinks();
            // After OK the countdown footnote shows at once and the splash closes only later. This
            // is why the whole run must take over 4 seconds and pass through both 5 s and 1 s.
            Studio.ClickOk(splash);
            Assert.True(Studio.Child<Label>(splash, "label3").Visible);
            return false;
        });
        Assert.True(watch.Elapsed.TotalSeconds > 4);
        Assert.Contains("Please wait 5 s...", countdown);
        Assert.Contains("Please wait 1 s...", countdown);
        Assert.Equal(new[] { productInfo.GetString(ProductInfoString.ProductHomepage), productInfo.GetString(ProductInfoString.CompanyHomepage) }, links);
    }

    [Fact]
    public void AProductInfoFromAnotherAssemblyEndsTheProcess()
    {
        // Runs this test assembly as its own process, whose entry is TamperChild.Main. That Main
        // returns 3, so exit code 0 together with the printed splash shows the studio ended the
        // process itself.
        ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(StudioTests).Assembly.Location + "\"")
        {
            UseShellExecute = false,
            RedirectStandardOutput = true
        };
        using (Process process = Process.Start(start))
        {
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.Equal("splash", output.Trim());
            Assert.Equal(0, process.ExitCode);
        }
    }
}
