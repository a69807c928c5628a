/*
 * Drives the running studio through its main menu and checks what the Tools, Window and Help items
 * do. WithStudio starts the studio with a file argument. From the callback given to Studio.Run, it
 * first cancels the connection prompt and then runs the steps in order, calling a step again on
 * later ticks until it returns true. Items are chosen through BeginInvoke, so their effects, such
 * as an opened dialog, are checked in the next step.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Devart.DbForge.Studio;
using Devart.Shell;
using Xunit;

public class MenuTests : StudioTest
{
    private static ToolStripMenuItem Menu(string caption)
    {
        // The caption must match exactly, '&' included. Single throws when no item or several
        // items match.
        return Studio.Child<MenuStrip>(ServiceManager.Shell.MainWindow).Items.Cast<ToolStripMenuItem>().Single(item => item.Text == caption);
    }

    /// <summary>Chooses the item once the current step is over, as a click would.</summary>
    private static void Choose(ToolStripItem item)
    {
        // PerformClick is queued on the main window's message loop. A modal dialog that the click
        // opens therefore does not block the current step, which returns first.
        ServiceManager.Shell.MainWindow.BeginInvoke((Action)item.PerformClick);
    }

    /// <summary>Starts the studio with a readable file and runs the steps one a tick once the connection prompt is left.</summary>
    private void WithStudio(params Func<bool>[] steps)
    {
        // The value -1 holds the steps back until the prompt has been seen. For two steps, next
        // goes -1, 0, 1, 2, and the callback reports done at 2.
        int next = -1;
        Studio.Run("\"" + File("a.sql") + "\"", () =>
        {
            Form prompt = Studio.Find<Form>("ConnectionForm");
            if (prompt != null)
            {
                // Setting DialogResult on the modal prompt closes it. Returning false leaves the
                // first step to a later tick.
                prompt.DialogResult = DialogResult.Cancel;
                next = 0;
                return false;
            }
            if (next >= 0 && steps[next]())
                next++;
            return next == steps.Length;
        });
    }

    [Fact]
    public void OptionsSaveTheStartupActionThatTheNextStartFollows()
    {
        // The shell is captured during the run, so its page and group factories can be checked
        // after the run ends.
        StudioApplication application = null;
        WithStudio(
            () =>
            {
                application = (StudioApplication)ServiceManager.Shell;
                Choose(Menu("&Tools").DropDownItems[0]);
                return true;
            },
            () =>
            {
                Form options = Studio.Find<Form>("OptionsForm");
                if (options == null)
                    return false;
                ComboBox startupAction = Studio.Child<ComboBox>(options, "startupAction");
                Assert.Equal(StartupAction.ShowStartPage, startupAction.SelectedItem);
                // Choosing NewDataComparison and pressing OK should save it as the startup action.
                startupAction.SelectedItem = StartupAction.NewDataComparison;
                Studio.ClickOk(options);
                return true;
            },
            () => Equals(StartupAction.NewDataComparison, ServiceManager.Options.GetValue("Shell", "StartupAction")));
        Assert.IsType<EnvironmentOptionPage>(application.CreateOptionPage("EnvGeneral"));
        Assert.Null(application.CreateOptionPage("Other"));
        Assert.IsType<DbForgeShellOptionGroup>(application.CreateOptionGroup("shell"));
        Assert.Null(application.CreateOptionGroup("Other"));

        string[] tabs = null;
        // This second run has no startup file. It ends at the first tick that shows the prompt and
        // records the tab captions there, which should include the page opened by the saved
        // action.
        Studio.Run("", () =>
        {
            Form prompt = Studio.Find<Form>("ConnectionForm");
            if (prompt == null)
                return false;
            tabs = Tabs();
            return true;
        });
        Assert.Contains("New Data Comparison", tabs);
    }

    [Theory]
    [InlineData(StartupAction.ShowStartPage, WindowVisibility.Visible)]
    [InlineData(StartupAction.None, WindowVisibility.Hidden)]
    public void ResetWindowLayoutShowsTheStartPageWithoutActivatingIt(StartupAction action, WindowVisibility visibility)
    {
        // The startup action decides the start page's state after a reset: ShowStartPage leaves it
        // Visible, and None leaves it Hidden.
        Studio.SetStartupAction(action);
        WithStudio(
            () =>
            {
                // The property browser is made active first, so the checks can show that the reset
                // hides it and does not activate the start page.
                ServiceManager.Windows.FindToolWindow(WindowIds.PropertyBrowser).Activate();
                Choose(Menu("&Window").DropDownItems[0]);
                return true;
            },
            () =>
            {
                IToolWindow startPage = ServiceManager.Windows.FindToolWindow(WindowIds.StartPage);
                Assert.Equal(visibility, startPage.Visibility);
                Assert.Equal(WindowVisibility.Hidden, ServiceManager.Windows.FindToolWindow(WindowIds.PropertyBrowser).Visibility);
                Assert.NotSame(startPage, ServiceManager.Windows.ActiveWindow);
                Assert.Equal("The window layout has been reset.", Studio.Child<StatusStrip>(ServiceManager.Shell.MainWindow).Items[0].Text);
                return true;
            });
    }

    [Fact]
    public void CheckForUpdatesIsDisabledWhileItsCheckRuns()
    {
        ToolStripMenuItem check = null;
        string message = null;
        WithStudio(
            () =>
            {
                // Opening the drop-down refreshes each item's Available and Enabled state, so the
                // state is read only after ShowDropDown.
                Menu("&Help").ShowDropDown();
                check = (ToolStripMenuItem)Menu("&Help").DropDownItems[1];
                Assert.True(check.Available);
                Assert.True(check.Enabled);
                Choose(check);
                return true;
            },
            () =>
            {
                // While the check's message box is open, hiding and reopening the menu refreshes
                // the item again, and it should then be disabled.
                Form form = Studio.Find<Form>("MessageForm");
                if (form == null)
                    return false;
                message = Studio.Child<Label>(form, "message").Text;
                Menu("&Help").HideDropDown();
                Menu("&Help").ShowDropDown();
                Assert.False(check.Enabled);
                Studio.ClickOk(form);
                return true;
            },
            () =>
            {
                // After OK closes the message, another refresh should show the item enabled again.
                Menu("&Help").HideDropDown();
                Menu("&Help").ShowDropDown();
                Assert.True(check.Enabled);
                return true;
            });
        Assert.Equal("No update service can be reached from here.", message);
    }

    [Fact]
    public void HelpContentsRunsTheHelpCommand()
    {
        WithStudio(
            () =>
            {
                // Item 0 is Contents. The next step waits until a tab with that caption has been
                // added last.
                Choose(Menu("&Help").DropDownItems[0]);
                return true;
            },
            () => Tabs().Last() == "Contents");
    }
}
