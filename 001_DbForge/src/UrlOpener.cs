using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using Devart.Shell;

internal static class UrlOpener
{
    /// <summary>
    /// The keys in Devart.DbForge.SR that hold the splash form's texts, by the names it asks for.
    /// </summary>
    private static readonly Dictionary<string, string> resourceKeys = new Dictionary<string, string>
    {
        { "Button.OK", "TrialForm_btClose_Text" },
        { "label1.Text", "TrialForm_this_Text" },
        { "label2.Text", "TrialForm_lbOrder_Text" },
        { "label3.Text", "TrialForm_lbSeconds_Text" },
        { "label4.Text", "TrialForm_lbFeedBack_Text" },
        { "label6.Text", "TrialForm_lbTrialLeft_Text" },
        { "label7.Text", "TrialForm_lbTrialCenter_Text" },
        { "label10.Text", "TrialForm_lbTrialFinished_Text" },
        { "form1.Text", "TrialForm_this_Text" },
        { "BuyLicense", "TrialForm_lbSeconds_Text" },
        { "AboutCopyright2", "Copyright" }
    };

    public static string GetRes(string name)
    {
        string key;
        return name != null && resourceKeys.TryGetValue(name, out key) ? key : null;
    }

    /// <summary>
    /// An image embedded in the assembly, found by the end of its resource name; null when there is none.
    /// </summary>
    public static Bitmap LoadBitmap(Assembly assembly, string name)
    {
        if (assembly == null || string.IsNullOrEmpty(name))
            return null;
        foreach (string resource in assembly.GetManifestResourceNames())
        {
            if (resource == name || resource.EndsWith("." + name, StringComparison.OrdinalIgnoreCase))
            {
                using (Stream stream = assembly.GetManifestResourceStream(resource))
                using (Bitmap bitmap = new Bitmap(stream))
                    return new Bitmap(bitmap);
            }
        }
        return null;
    }

    public static void OpenUrl(string url)
    {
        StartBrowser(url);
    }

    public static void StartBrowser(string url)
    {
        try
        {
            // Mono cannot hand a link to the desktop by itself, so on Unix the desktop's opener gets it.
            Process.Start(Environment.OSVersion.Platform == PlatformID.Unix
                ? new ProcessStartInfo("xdg-open", CommandLine.AddQuotes(url)) { UseShellExecute = false }
                : new ProcessStartInfo(url) { UseShellExecute = true });
        }
        catch (Exception ex)
        {
            ServiceManager.TraceException(typeof(UrlOpener), ex);
        }
    }
}
