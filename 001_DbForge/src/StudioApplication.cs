/*
 * Extends the shell application with studio-specific parts. It runs extra command setup and
 * handler registration after the base versions, returns its own start page control for the start
 * page window id, and leaves other ids to the base. IsProductRegistered exposes the registration
 * check for the current product info.
 */
using System;
using Devart.Shell;

internal sealed class StudioApplication : StudioShellApplication
{
    public StudioApplication(AppStartupConfig config)
        : base(config)
    {
    }       

    public override void SetupUI()
    {
        base.SetupUI();
        StudioCommandRegistry.Setup();            
    }

    public override IToolWindowControl CreateToolWindowControl(Guid windowId)
    {
        // Any other window id is built by the base class.
        if (windowId == WindowIds.StartPage)
        {
            return new StartPage();
        }
        return base.CreateToolWindowControl(windowId);
    }

    internal bool IsProductRegistered()
    {
        return IsRegisteredProduct(ProductInfo);
    }

    protected override void RegisterCommandHandlers()
    {
        base.RegisterCommandHandlers();
        StudioCommandRegistry.Register(this);
    }
}
