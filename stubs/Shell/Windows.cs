// Stand-in for the host shell framework's main window, tool windows and documents (not the real framework):
// a Form with a menu, one TabControl and a status line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Devart.DbForge.Studio;
using Microsoft.Win32;

namespace Devart.Shell
{
    public enum WindowVisibility
    {
        Hidden,
        Visible
    }

    public static class WindowIds
    {
        public static readonly Guid StartPage = new Guid("5a1f3c52-7d0e-4a86-9a39-2f8b0c1d6e01");
        public static readonly Guid PropertyBrowser = new Guid("5a1f3c52-7d0e-4a86-9a39-2f8b0c1d6e02");
    }

    public interface IToolWindowControl
    {
    }

    public interface IToolWindow
    {
        bool Linkable { get; set; }

        WindowVisibility Visibility { get; set; }

        void Activate();

        void ShowNoActivate();
    }

    public interface IWindowService
    {
        object ActiveWindow { get; }

        IWin32Window DialogOwner { get; }

        IToolWindow FindToolWindow(Guid windowId);
    }

    public interface IRecentFileProvider
    {
        string[] RecentFiles { get; }

        bool OpenRecentFile(string fileName, string mode);
    }

    public sealed class WindowService : IWindowService, ITextEditorService
    {
        private readonly Dictionary<Guid, ObjectExplorerWindow> toolWindows = new Dictionary<Guid, ObjectExplorerWindow>();

        public WindowService(string title)
        {
            Form = new Form { Text = title, Name = "MainWindow", Width = 1024, Height = 740 };
            Tabs = new TabControl { Name = "tabs", Dock = DockStyle.Fill };
            Menu = new MenuStrip();
            Status = new StatusStrip();
            Status.Items.Add(new ToolStripStatusLabel());
            Form.Controls.AddRange(new Control[] { Tabs, Status, Menu });
            Form.MainMenuStrip = Menu;
        }

        public Form Form { get; private set; }
        public TabControl Tabs { get; private set; }
        public MenuStrip Menu { get; private set; }
        public StatusStrip Status { get; private set; }

        public object ActiveWindow
        {
            get { return Tabs.SelectedTab == null ? null : Tabs.SelectedTab.Tag; }
        }

        public IWin32Window DialogOwner
        {
            get { return Form.Visible ? Form : null; }
        }

        public IToolWindow FindToolWindow(Guid windowId)
        {
            ObjectExplorerWindow window;
            return toolWindows.TryGetValue(windowId, out window) ? window : null;
        }

        public IToolWindow AddToolWindow(Guid windowId, string caption, Control control)
        {
            if (control == null)
                return null;
            ObjectExplorerWindow window = new ObjectExplorerWindow(Tabs, caption, control);
            toolWindows[windowId] = window;
            return window;
        }

        /// <summary>Every tool window goes back to its first, hidden state.</summary>
        public void ResetLayout()
        {
            foreach (ObjectExplorerWindow window in toolWindows.Values)
                window.Visibility = WindowVisibility.Hidden;
            Status.Items[0].Text = "The window layout has been reset.";
        }

        public void OpenText(string caption, string text)
        {
            TabPage page = new TabPage(caption);
            page.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, Text = text, ScrollBars = ScrollBars.Both });
            Tabs.TabPages.Add(page);
            Tabs.SelectedTab = page;
        }
    }

    /// <summary>Opens readable files as text documents and keeps the recent ones under HKEY_CURRENT_USER.</summary>
    public sealed class DocumentService : IRecentFileProvider
    {
        private const int MaxRecentFiles = 10;

        public string[] RecentFiles
        {
            get
            {
                using (RegistryKey key = ServiceManager.OpenUserKey("RecentFiles"))
                    return (string[])key.GetValue("Files", new string[0]);
            }
        }

        public bool OpenFile(string fileName, string mode)
        {
            string text;
            try
            {
                fileName = Path.GetFullPath(fileName);
                text = File.ReadAllText(fileName);
            }
            catch (Exception ex)
            {
                ServiceManager.TraceException(this, ex);
                return false;
            }
            string caption = Path.GetFileName(fileName);
            ServiceManager.GetService<ITextEditorService>().OpenText(string.IsNullOrEmpty(mode) ? caption : caption + " [" + mode + "]", text);
            List<string> files = new List<string>(RecentFiles);
            files.Remove(fileName);
            files.Insert(0, fileName);
            if (files.Count > MaxRecentFiles)
                files.RemoveAt(MaxRecentFiles);
            using (RegistryKey key = ServiceManager.OpenUserKey("RecentFiles"))
                key.SetValue("Files", files.ToArray(), RegistryValueKind.MultiString);
            return true;
        }

        public bool OpenRecentFile(string fileName, string mode)
        {
            return OpenFile(fileName, mode);
        }
    }

    public sealed class PropertyBrowserService : IPropertyBrowserService
    {
        public readonly PropertyGrid Grid = new PropertyGrid { Dock = DockStyle.Fill };

        public bool AllowShowDescription
        {
            get { return Grid.HelpVisible; }
            set { Grid.HelpVisible = value; }
        }
    }
}
