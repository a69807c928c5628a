// Stand-in for the host shell framework's application class (not the real framework): it starts the services,
// the main window and its menu, hosts tool windows and documents as tabs, and runs the message loop.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Devart.Common;
using Devart.DbForge;

namespace Devart.Shell
{
    public class SplashFormBase : Form
    {
    }

    public abstract class ShellApplicationBase : IDisposable
    {
        /// <summary>The line that startup files are read from.</summary>
        public static string CommandLineText = Environment.CommandLine;

        private readonly AppStartupConfig config;
        private WindowService windows;
        private OperationAbortedException aborted;

        protected ShellApplicationBase(AppStartupConfig config)
        {
            this.config = config;
        }

        public IProductInfo ProductInfo { get { return config.ProductInfo; } }
        public string ApplicationName { get { return config.ApplicationName; } }
        public string RegistryRoot { get { return "Software\\" + ApplicationName + "\\"; } }
        public CultureInfo LocaleInfo { get { return CultureInfo.CurrentUICulture; } }
        public Form MainWindow { get { return windows == null ? null : windows.Form; } }

        public void Start()
        {
            ServiceManager.Reset(this);
            ServiceManager.AddService(new MessageService());
            try
            {
                CheckIntegrity();
                InitializeBaseServices();
                SetupUI();
                RegisterCommandHandlers();
                windows.AddToolWindow(WindowIds.StartPage, "Start Page", (Control)CreateToolWindowControl(WindowIds.StartPage));
                IToolWindow initialWindow = GetInitialToolWindow();
                if (initialWindow != null)
                    initialWindow.Activate();
                Application.Idle += OnIdle;
                Application.Run(windows.Form);
            }
            catch (MessageException ex)
            {
                ServiceManager.Messages.ShowError(null, ex.Message);
            }
            finally
            {
                Application.Idle -= OnIdle;
            }
            if (aborted != null)
                throw aborted;
        }

        private void OnIdle(object sender, EventArgs e)
        {
            Application.Idle -= OnIdle;
            try
            {
                OnFirstIdle();
            }
            catch (OperationAbortedException ex)
            {
                aborted = ex;
                windows.Form.Close();
            }
        }

        protected virtual void CheckIntegrity()
        {
        }

        protected virtual void InitializeBaseServices()
        {
            windows = new WindowService(ApplicationName);
            ServiceManager.AddService<IWindowService>(windows);
            ServiceManager.AddService<ITextEditorService>(windows);
            ServiceManager.AddService(new OptionService());
            ServiceManager.AddService(new CommandService());
            ServiceManager.AddService(new WaitService());
            ServiceManager.AddService(new DocumentService());
            ServiceManager.AddService<IDataConnectionService>(new DataConnectionService());
        }

        public virtual void SetupUI()
        {
            ServiceManager.Commands.Define("Options", "Tools", "&Options...", "ResetWindowLayout", "Window", "&Reset Window Layout",
                "ShowContents", "Help", "&Contents", "CheckUpdates", "Help", "Check for &Updates");
            AddMenu("&Tools", "Options", "Tools");
            AddMenu("&Window", "ResetWindowLayout", "Window");
            AddMenu("&Help", "ShowContents", "Help", "CheckUpdates", "Help");
            if (config.Features.PropertyBrowser)
            {
                PropertyBrowserService propertyBrowser = new PropertyBrowserService();
                windows.AddToolWindow(WindowIds.PropertyBrowser, "Properties", propertyBrowser.Grid);
                ServiceManager.AddService<IPropertyBrowserService>(propertyBrowser);
            }
        }

        private void AddMenu(string caption, params string[] commands)
        {
            ToolStripMenuItem menu = new ToolStripMenuItem(caption);
            for (int i = 0; i < commands.Length; i += 2)
            {
                ICommand command = ServiceManager.Commands.FindCommand(commands[i], commands[i + 1]);
                ToolStripMenuItem item = new ToolStripMenuItem(command.Text) { Tag = command };
                item.Click += delegate { ServiceManager.Commands.InvokeCommand(command.Name, command.Group, null); };
                menu.DropDownItems.Add(item);
            }
            menu.DropDownOpening += delegate
            {
                foreach (ToolStripItem item in menu.DropDownItems)
                {
                    Command command = (Command)item.Tag;
                    command.Refresh();
                    item.Available = command.Visible;
                    item.Enabled = command.Enabled;
                }
            };
            windows.Menu.Items.Add(menu);
        }

        protected virtual void RegisterCommandHandlers()
        {
            ServiceManager.Commands.Bind("Options", "Tools", delegate { ShowOptions(); }, null);
            ServiceManager.Commands.Bind("ResetWindowLayout", "Window", delegate { ResetWindowsLayout(); }, null);
            ServiceManager.Commands.Bind("CheckUpdates", "Help", delegate { UpdateChecker.Check(); }, CheckUpdates_Update);
        }

        /// <summary>A plain shell has no update service, so the command stays hidden.</summary>
        protected virtual void CheckUpdates_Update(ICommand command, ref CommandStatus status, object instance)
        {
            command.Visible = false;
        }

        public virtual IToolWindowControl CreateToolWindowControl(Guid windowId)
        {
            return null;
        }

        protected virtual IToolWindow GetInitialToolWindow()
        {
            return ServiceManager.Windows.ActiveWindow as IToolWindow;
        }

        protected virtual void OnFirstIdle()
        {
        }

        protected virtual bool ResetWindowsLayout()
        {
            windows.ResetLayout();
            return true;
        }

        public virtual IOptionPage CreateOptionPage(string id)
        {
            return null;
        }

        public virtual IOptionGroup CreateOptionGroup(string id)
        {
            return null;
        }

        protected virtual bool IsRegisteredProduct(IProductInfo productInfo)
        {
            return LicenseCheck.IsLicensed(productInfo);
        }

        /// <summary>The leading bare words of the command line; options start with '/', or '-' where paths do.</summary>
        protected IList<string> GetStartupFiles()
        {
            CommandLine commandLine = new CommandLine(System.IO.Path.DirectorySeparatorChar == '/' ? '-' : '/', ':');
            commandLine.Parse(CommandLineText);
            foreach (CommandLineOption option in commandLine.Options)
            {
                if (option.Name.Length == 0)
                    return option.Parameters;
            }
            return new string[0];
        }

        protected bool OpenFile(string fileName, object argument)
        {
            return ServiceManager.Documents.OpenFile(fileName, argument as string);
        }

        private void ShowOptions()
        {
            IOptionPage page = CreateOptionPage("EnvGeneral");
            if (page == null)
                return;
            using (Form form = new Form { Text = "Options", Name = "OptionsForm", ClientSize = new System.Drawing.Size(420, 200), StartPosition = FormStartPosition.CenterParent })
            {
                Control control = (Control)page;
                control.SetBounds(8, 8, 404, 140);
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 250, Top = 164 };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 334, Top = 164 };
                form.Controls.AddRange(new Control[] { control, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                page.LoadSettings();
                if (form.ShowDialog(windows.Form) == DialogResult.OK)
                    page.SaveSettings();
            }
        }

        public void Dispose()
        {
            if (windows != null)
                windows.Form.Dispose();
        }
    }
}
