/*
 * Customizes the shell lifecycle: the startup checks, the first-idle behaviour, start page
 * handling, and the option pages and groups. OnFirstIdle opens files passed at startup or carries
 * out the stored startup action, then calls OnAfterFirstIdle. A stored action this code does not
 * handle is replaced with the default action and tried again. Product registration also depends on
 * the edition string.
 */
using System;
using System.Collections;
using Devart.Common;
using Devart.DbForge;
using Devart.DbForge.Studio;
using Devart.Shell;
using Microsoft.Win32;

internal class StudioShellApplication : ShellApplicationBase
{
    /// <summary>
    /// Created once in the constructor and returned for every request for the "Shell" group.
    /// </summary>
    DbForgeShellOptionGroup optionGroup;

    public StudioShellApplication(AppStartupConfig config)
        : base(config)
    {
        IApplicationSettings settings = config;
        // This flag is set on the config after the base constructor has already run.
        settings.Features.SmtpOptions = true;            
        optionGroup = CreateShellOptionGroup();
    }

    public static AppStartupConfig CreateApplication(IProductInfo productInfo)
    {
        return new AppStartupConfig(productInfo);
    }

    protected virtual DbForgeShellOptionGroup CreateShellOptionGroup()
    {
        return new DbForgeShellOptionGroup();
    }

    /// <summary>
    /// The Options subkey is checked only for existence and then closed. A failure to open it is
    /// traced and treated the same as a missing key, which throws a MessageException.
    /// </summary>
    protected override void CheckIntegrity()
    {
        RegistryKey key = null;
        try
        {
            key = Registry.LocalMachine.OpenSubKey(ServiceManager.Shell.RegistryRoot + "Options\\", false);
        }
        catch (Exception ex)
        {
            ServiceManager.TraceException(this, ex);
        }
        if (key == null)
            throw new MessageException(ErrorsRes.AppStartupFailed);
        key.Close();
    }

    protected override void InitializeBaseServices()
    {
        base.InitializeBaseServices();
        // Without a text editor service, the shell shows an error and ends its own process with
        // exit code 0.
        if (ServiceManager.GetService<Devart.Shell.ITextEditorService>() == null)
        {
            ServiceManager.Messages.ShowError(null, Resources2.CriticalModuleFailed);
            UnsafeNativeMethods.TerminateProcess(UnsafeNativeMethods.GetCurrentProcess(), 0);
        }

        // The handler removes itself after it runs once, as OnServiceCreated shows.
        ServiceManager.ServiceCreated += new ServiceCreatedEventHandler(OnServiceCreated);
    }

    protected override void OnFirstIdle()
    {
        // Product info whose type comes from another assembly gets the zero-flag splash, and then
        // the process is terminated.
        if (ProductInfo.GetType().Assembly != GetType().Assembly)
        {
            StartupSplashForm.ShowSplash(ProductInfo, 0, 0);
            UnsafeNativeMethods.TerminateProcess(UnsafeNativeMethods.GetCurrentProcess(), 0);
        }

        StartupAction action = (StartupAction)ServiceManager.Options.GetValue("Shell", "StartupAction");
        if (action == StartupAction.ShowStartPage)
        {
            IToolWindow startPage = ServiceManager.Windows.FindToolWindow(WindowIds.StartPage);
            if (startPage != null)
                startPage.Linkable = false;
        }

        // Each startup file that OpenFile fails to open triggers a license validation, and the
        // startup action is skipped.
        if (GetStartupFiles() != null && GetStartupFiles().Count > 0)
        {
            foreach (string file in GetStartupFiles())
            {
                if (!OpenFile(file, null))
                    ValidateLaysense();
            }
        }
        else
        {
            // The loop runs at most twice. For example, OpenProject has no case, so it reaches
            // default. If the default action differs, it is stored and the loop runs again, and on
            // that pass validation also runs unless the new action is NewDataComparison or
            // OpenProject. If the default equals the current action, the loop ends and nothing is
            // invoked.
            bool done = false;
            while (!done)
            {
                if (action != StartupAction.NewDataComparison && action != StartupAction.OpenProject)
                    ValidateLaysense();

                done = true;
                switch (action)
                {
                    case StartupAction.NewSqlDocument:
                        InvokeStartupCommand("NewSql", "Standard");
                        break;
                    case StartupAction.NewQuery:
                        InvokeStartupCommand("NewQuery", "Standard");
                        break;
                    case StartupAction.ShowStartPage:
                        {
                            IToolWindow startPage = ServiceManager.Windows.FindToolWindow(WindowIds.StartPage);
                            if (startPage != null)
                                startPage.Activate();
                        }
                        break;
                    case StartupAction.None:
                        {
                            IToolWindow startPage = ServiceManager.Windows.FindToolWindow(WindowIds.StartPage);
                            if (startPage != null)
                                startPage.Visibility = WindowVisibility.Hidden;
                        }
                        break;
                    case StartupAction.NewDataComparison:
                        InvokeStartupCommand("DataComparisonNew", "DatabaseCompare");
                        break;
                    default:
                        StartupAction defaultAction = (StartupAction)ServiceManager.Options.GetDefaultValue("Shell", "StartupAction");
                        if (defaultAction != action)
                        {
                            action = defaultAction;
                            ServiceManager.Options.SetValue("Shell", "StartupAction", action);
                            done = false;
                        }
                        break;
                }
            }
        }

        OnAfterFirstIdle();
    }

    /// <summary>
    /// The validation is called with -1, and only when the product info implements the license
    /// interface.
    /// </summary>
    private void ValidateLaysense()
    {
        ILaysenseInfo laysense = ProductInfo as ILaysenseInfo;
        if (laysense != null)
            laysense.ValidateLaysense(-1);
    }

    /// <summary>
    /// The wait indicator is stopped even when the command throws.
    /// </summary>
    private static void InvokeStartupCommand(string commandName, string groupName)
    {
        ServiceManager.Wait.Start();
        try
        {
            ServiceManager.Commands.InvokeCommand(commandName, groupName, null);
        }
        finally
        {
            ServiceManager.Wait.Stop();
        }
    }

    /// <summary>
    /// Prompts for a connection when the connection service exists and holds zero connections.
    /// </summary>
    protected virtual void OnAfterFirstIdle()
    {
        IDataConnectionService connections = ServiceManager.TryGetService<IDataConnectionService>();
        if (connections != null && ((ICollection)connections).Count == 0)
            connections.PromptAndAddConnection(Guid.Empty, true);
    }

    /// <summary>
    /// The start window is adjusted only when it is an ObjectExplorerWindow. It becomes visible and
    /// the initial window for ShowStartPage. Otherwise it is hidden, and it stops being the initial
    /// window if it was the active one.
    /// </summary>
    protected override IToolWindow GetInitialToolWindow()
    {
        IToolWindow initialWindow = ServiceManager.Windows.ActiveWindow as IToolWindow;
        StartupAction action = (StartupAction)ServiceManager.Options.GetValue("Shell", "StartupAction");
        IToolWindow startWindow = ServiceManager.Windows.FindToolWindow(WindowIds.StartPage);
        ObjectExplorerWindow startPage = startWindow as ObjectExplorerWindow;
        if (startPage != null)
        {
            startWindow.Linkable = false;
            startPage.ForceTabbedOnLoad = true;
            if (action == StartupAction.ShowStartPage)
            {
                startWindow.Visibility = WindowVisibility.Visible;
                initialWindow = startWindow;
            }
            else
            {
                startWindow.Visibility = WindowVisibility.Hidden;
                if (initialWindow == startWindow)
                    initialWindow = null;
            }
        }
        return initialWindow;
    }

    /// <summary>
    /// After a successful layout reset, the start page is shown again without taking focus, but
    /// only when ShowStartPage is the stored action.
    /// </summary>
    protected override bool ResetWindowsLayout()
    {
        bool reset = base.ResetWindowsLayout();
        if (reset)
        {
            StartupAction action = (StartupAction)ServiceManager.Options.GetValue("Shell", "StartupAction");
            if (action == StartupAction.ShowStartPage)
            {
                IToolWindow startPage = ServiceManager.Windows.FindToolWindow(WindowIds.StartPage);
                if (startPage != null)
                    startPage.ShowNoActivate();
            }
        }
        return reset;
    }

    public override void SetupUI()
    {
        base.SetupUI();
        ShellCommandRegistry.Setup();
    }

    protected override void RegisterCommandHandlers()
    {
        base.RegisterCommandHandlers();
        ShellCommandRegistry.Register(this);
    }

    #region Options page and group

    public override IOptionPage CreateOptionPage(string id)
    {
        switch (id)
        {
            case "EnvGeneral":
                return new EnvironmentOptionPage();
        }
        return base.CreateOptionPage(id);
    }

    public override IOptionGroup CreateOptionGroup(string id)
    {
        // The comparison ignores case, so "shell" also returns the shared group.
        if (id.Equals("Shell", StringComparison.InvariantCultureIgnoreCase))
            return optionGroup;
        else
            return base.CreateOptionGroup(id);
    }

    #endregion

    /// <summary>
    /// A product counts as registered only when the base check passes and the edition string is
    /// neither "Express" nor "Russian".
    /// </summary>
    protected override bool IsRegisteredProduct(IProductInfo productInfo)
    {
        bool hasLicense = base.IsRegisteredProduct(productInfo);
        string edition = System.Convert.ToString(ProductInfo.GetString(ProductInfoString.AssemblyEdition));
        return (hasLicense && edition != "Express" && edition != "Russian");
    }

    private void OnServiceCreated(Guid serviceId, object instance)
    {
        if (serviceId == typeof(IPropertyBrowserService).GUID)
        {
            ServiceManager.PropertyBrowser.AllowShowDescription = false;
            // Removing a new delegate over the same target and method unsubscribes this handler,
            // so it runs for the first property browser only.
            ServiceManager.ServiceCreated -= new ServiceCreatedEventHandler(OnServiceCreated);
        }
    }

    /// <summary>
    /// The check-updates command is always visible, and it is enabled only while no check is in
    /// progress.
    /// </summary>
    protected override void CheckUpdates_Update(ICommand command, ref CommandStatus status, object instance)
    {
        command.Visible = true;
        command.Enabled = !UpdateChecker.IsCheckInProgress();
    }
}
