using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using Devart.Shell;

/// <summary>
/// The studio's product description: links and edition from the exe's own App.config, keyed by
/// ProductInfoString member names; the title is the exe's product name.
/// </summary>
internal sealed class DefaultProductInfo : IProductInfo, ILaysenseInfo
{
    private readonly KeyValueConfigurationCollection settings =
        ConfigurationManager.OpenExeConfiguration(typeof(DefaultProductInfo).Assembly.Location).AppSettings.Settings;

    public string GetString(ProductInfoString name)
    {
        if (name == ProductInfoString.ProductTitle)
            return Application.ProductName;
        KeyValueConfigurationElement element = settings[name.ToString()];
        return element == null ? null : element.Value;
    }

    public Image GetImage(ProductImage image)
    {
        return UrlOpener.LoadBitmap(typeof(DefaultProductInfo).Assembly, image + ".png");
    }

    /// <summary>
    /// Without a licence the splash shows the expired state and the start is aborted.
    /// </summary>
    public void ValidateLaysense(int flags)
    {
        if (LicenseCheck.IsLicensed(this))
            return;
        StartupSplashForm.ShowSplash(this, 0, 0);
        throw new OperationAbortedException();
    }
}
