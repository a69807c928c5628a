using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Devart.Shell;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the studio through Program.Main on a thread of its own. Every 100 ms the test's step
/// runs on the studio's thread; once it returns true, each window still open is closed.
/// </summary>
internal static class Studio
{
    private static string root;
    private static readonly string Links = Path.Combine(Path.GetTempPath(), "links-" + Guid.NewGuid().ToString("N"));

    /// <summary>Links go to a stand-in desktop opener that writes each down.</summary>
    static Studio()
    {
        Directory.CreateDirectory(Links);
        string opener = Path.Combine(Links, "xdg-open");
        File.WriteAllText(opener, "#!/bin/sh\necho \"$1\" >> \"" + Links + "/opened\"\n");
        Process.Start("chmod", "+x \"" + opener + "\"").WaitForExit();
        Environment.SetEnvironmentVariable("PATH", Links + ":" + Environment.GetEnvironmentVariable("PATH"));
    }

    /// <summary>The links opened since the last call.</summary>
    public static string[] OpenedLinks()
    {
        string file = Path.Combine(Links, "opened");
        Thread.Sleep(500);
        if (!File.Exists(file))
            return new string[0];
        string[] links = File.ReadAllLines(file);
        File.Delete(file);
        return links;
    }

    /// <summary>The studio's registry root, learnt from one start.</summary>
    public static string Root
    {
        get
        {
            if (root == null)
            {
                Run("", () => ClickOk(Find<StartupSplashForm>()) && false);
                root = ServiceManager.Shell.RegistryRoot;
            }
            return root;
        }
    }

    public static void ResetUserSettings()
    {
        Registry.CurrentUser.DeleteSubKeyTree(Root, false);
    }

    public static void SetStartupAction(StartupAction action)
    {
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Root + "Options\\Shell"))
            key.SetValue("StartupAction", action.ToString());
    }

    public static void Run(string commandLine, Func<bool> step, int seconds = 30)
    {
        ShellApplicationBase.CommandLineText = "DbForge.exe " + commandLine;
        Run(() => typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] }), step, seconds);
    }

    public static void Run(Action main, Func<bool> step, int seconds = 30)
    {
        Exception error = null;
        bool timedOut = false;
        Thread thread = new Thread(() =>
        {
            bool done = false;
            DateTime end = DateTime.Now.AddSeconds(seconds);
            // The thread's message queue must exist before a timer can be set on it.
            new Control().CreateControl();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                if (done)
                {
                    CloseAll();
                    return;
                }
                try
                {
                    done = step() || (timedOut = DateTime.Now > end);
                }
                catch (Exception ex)
                {
                    error = ex;
                    done = true;
                }
            };
            timer.Start();
            try
            {
                main();
            }
            catch (TargetInvocationException ex)
            {
                error = error ?? ex.InnerException;
            }
            finally
            {
                timer.Dispose();
            }
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        thread.Join();
        if (error != null)
            ExceptionDispatchInfo.Capture(error).Throw();
        Assert.False(timedOut, "The studio did not finish in time.");
    }

    public static T Find<T>(string name = null) where T : Form
    {
        return Application.OpenForms.OfType<T>().FirstOrDefault(form => name == null || form.Name == name);
    }

    public static T Child<T>(Control parent, string name = null) where T : Control
    {
        return All<T>(parent).FirstOrDefault(control => name == null || control.Name == name);
    }

    public static System.Collections.Generic.IEnumerable<T> All<T>(Control parent) where T : Control
    {
        foreach (Control control in parent.Controls)
        {
            if (control is T)
                yield return (T)control;
            foreach (T child in All<T>(control))
                yield return child;
        }
    }

    /// <summary>Clicks the form's first button (its OK); false when there is no form.</summary>
    public static bool ClickOk(Form form)
    {
        if (form == null)
            return false;
        Child<Button>(form).PerformClick();
        return true;
    }

    /// <summary>Closes the topmost modal form, or else every window.</summary>
    public static void CloseAll()
    {
        Form[] forms = Application.OpenForms.Cast<Form>().ToArray();
        Form modal = forms.LastOrDefault(form => form.Modal);
        if (modal != null)
            modal.DialogResult = DialogResult.OK;
        else
            foreach (Form form in forms)
                form.Close();
    }

    public static void Invoke(Control control, string method, EventArgs e)
    {
        control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
    }
}

/// <summary>Each studio test starts with no user settings and a folder of its own for files.</summary>
public abstract class StudioTest : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "studio-" + Guid.NewGuid().ToString("N"));

    protected StudioTest()
    {
        Studio.ResetUserSettings();
        Directory.CreateDirectory(folder);
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    /// <summary>The path of a file in the test's folder; written unless it is to be missing.</summary>
    protected string File(string name, bool write = true)
    {
        string path = Path.Combine(folder, name);
        if (write)
            System.IO.File.WriteAllText(path, "text of " + name);
        return path;
    }

    protected static string[] Tabs()
    {
        return Studio.Child<TabControl>(ServiceManager.Shell.MainWindow).TabPages.Cast<TabPage>().Select(page => page.Text).ToArray();
    }
}
