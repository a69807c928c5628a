using System;
using System.Drawing;
using System.Windows.Forms;
using Devart.Shell;

/// <summary>
/// Run as a process of its own: the studio started with a product info from this assembly shows
/// the splash and must end the process; returning from Main means it did not.
/// </summary>
internal sealed class TamperChild : IProductInfo
{
    public string GetString(ProductInfoString name)
    {
        return "";
    }

    public Image GetImage(ProductImage image)
    {
        return null;
    }

    [STAThread]
    private static int Main()
    {
        AppStartupConfig config = new AppStartupConfig(new TamperChild());
        ((IApplicationSettings)config).ApplicationName = Studio.Root.Split('\\')[1];
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += delegate
        {
            if (Studio.ClickOk(Studio.Find<StartupSplashForm>()))
            {
                Console.WriteLine("splash");
                timer.Stop();
            }
        };
        timer.Start();
        new StudioApplication(config).Start();
        return 3;
    }
}
