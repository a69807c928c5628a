// Stand-in for the studio modules' option group, option page and tool window (not the real ones).
using System;
using System.Windows.Forms;
using Devart.Shell;

namespace Devart.DbForge.Studio
{
    public class DbForgeShellOptionGroup : IOptionGroup
    {
        public object GetDefaultValue(string name)
        {
            return name == "StartupAction" ? (object)StartupAction.ShowStartPage : null;
        }
    }

    /// <summary>Edits the startup action of the option group "Shell".</summary>
    public class EnvironmentOptionPage : UserControl, IOptionPage
    {
        private readonly ComboBox startupAction = new ComboBox { Name = "startupAction", DropDownStyle = ComboBoxStyle.DropDownList, Left = 100, Top = 8, Width = 200 };

        public EnvironmentOptionPage()
        {
            foreach (object action in Enum.GetValues(typeof(StartupAction)))
                startupAction.Items.Add(action);
            Controls.Add(new Label { Text = "At startup:", Left = 0, Top = 11, Width = 96 });
            Controls.Add(startupAction);
        }

        public void LoadSettings()
        {
            startupAction.SelectedItem = ServiceManager.Options.GetValue("Shell", "StartupAction");
        }

        public void SaveSettings()
        {
            ServiceManager.Options.SetValue("Shell", "StartupAction", startupAction.SelectedItem);
        }
    }

    /// <summary>The stand-in's one tool-window class: a tab of the main window hosting a control.</summary>
    public sealed class ObjectExplorerWindow : IToolWindow
    {
        private readonly TabControl tabs;
        private readonly TabPage page;

        public ObjectExplorerWindow(TabControl tabs, string caption, Control control)
        {
            this.tabs = tabs;
            page = new TabPage(caption) { Tag = this };
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
        }

        public bool Linkable { get; set; }
        public bool ForceTabbedOnLoad { get; set; }

        public WindowVisibility Visibility
        {
            get
            {
                return tabs.TabPages.Contains(page) ? WindowVisibility.Visible : WindowVisibility.Hidden;
            }
            set
            {
                if (value == WindowVisibility.Hidden)
                    tabs.TabPages.Remove(page);
                else if (!tabs.TabPages.Contains(page))
                    tabs.TabPages.Add(page);
            }
        }

        public void Activate()
        {
            Visibility = WindowVisibility.Visible;
            tabs.SelectedTab = page;
        }

        public void ShowNoActivate()
        {
            Visibility = WindowVisibility.Visible;
        }
    }
}
