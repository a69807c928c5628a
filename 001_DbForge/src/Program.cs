/*
 * Builds the startup configuration for the shell application, then runs the application only if
 * the integrity check passes. The configuration gets the product name, the splash image and its
 * text positions, the assembly that holds the commands, the default layout resource and the
 * feature switches. An OperationAbortedException raised during setup or while the application runs
 * ends Main quietly.
 */
using System;
using System.Reflection;
using Devart.Shell;

public class Program
{
    [STAThreadAttribute]
    private static void Main(string[] args)
    {
        try
        {
            AppStartupConfig shell = new AppStartupConfig(new DefaultProductInfo());
            IApplicationSettings settings = shell;
            settings.ApplicationName = "dbForge Data Studio for SQL Server";
            shell.ToolWindowLayoutTitle = settings.ApplicationName;
            shell.StartPageDescriptor.Assembly = typeof(Program).Assembly; 
            shell.StartPageDescriptor.ImageResourceName = "Images.Splash.jpg";
            // Only the x coordinate differs between the branches: the Russian UI puts the splash
            // text anchors at x 280 instead of 300, and the y positions stay the same.
            if (UiFonts.IsRussian())
            {
                shell.StartPageDescriptor.ProductVersionLocation = new System.Drawing.PointF(280, 220);
                shell.StartPageDescriptor.ReleaseBuildLocation = new System.Drawing.PointF(280, 240);
                shell.StartPageDescriptor.UpdateMessageLocation = new System.Drawing.PointF(280, 10);
            }
            else
            {
                shell.StartPageDescriptor.ProductVersionLocation = new System.Drawing.PointF(300, 220);
                shell.StartPageDescriptor.ReleaseBuildLocation = new System.Drawing.PointF(300, 240);
                shell.StartPageDescriptor.UpdateMessageLocation = new System.Drawing.PointF(300, 10);
            }
            shell.CommandSetAssembly = typeof(Program).Assembly;
            shell.DefaultLayoutResource = "DefaultLayout.xml";

            // initial settings
            settings.Features.ProjectSupport = false;
            settings.Features.PropertyBrowser = true;
            settings.UI.MenuFileNew = true;

            // When the check returns false, Main returns without creating the application, and the
            // process exits.
            if (LaunchValidator.CheckIntegrity(Assembly.GetCallingAssembly(), settings.ProductInfo))
            {
                // The using block disposes the application once Start returns.
                using (StudioApplication app = new StudioApplication(shell))
                    app.Start();
            }
        }
        catch (OperationAbortedException)
        {
            // Do nothing
        }
    }
}
