// Stand-in for the host shell framework's start-up settings and product description (not the real framework).
using System;
using System.Drawing;
using System.Reflection;

namespace Devart.Shell
{
    public interface IProductInfo
    {
        string GetString(ProductInfoString name);

        Image GetImage(ProductImage image);
    }

    public interface ILaysenseInfo
    {
        void ValidateLaysense(int flags);
    }

    public enum ProductInfoString
    {
        ProductTitle = 0,
        ProductHomepage = 1,
        AssemblyEdition = 2,
        AboutCopyright3 = 3,
        CompanyHomepage = 7,
        SupportUrl = 13,
        BuyUrl = 15,
        ForumUrl = 16,
        BlogUrl = 17,
        FeedbackUrl = 19
    }

    public enum ProductImage
    {
        Logo
    }

    public enum StartupAction
    {
        None,
        ShowStartPage,
        NewSqlDocument,
        NewQuery,
        OpenProject,
        NewDataComparison
    }

    public sealed class Features
    {
        public bool ProjectSupport;
        public bool PropertyBrowser;
        public bool SmtpOptions;
    }

    public sealed class UI
    {
        public bool MenuFileNew;
    }

    public sealed class StartPageDescriptor
    {
        public Assembly Assembly;
        public string ImageResourceName;
        public PointF ProductVersionLocation;
        public PointF ReleaseBuildLocation;
        public PointF UpdateMessageLocation;
    }

    public interface IApplicationSettings
    {
        string ApplicationName { get; set; }

        IProductInfo ProductInfo { get; }

        Features Features { get; }

        UI UI { get; }
    }

    public class AppStartupConfig : IApplicationSettings
    {
        private readonly IProductInfo productInfo;
        private readonly Features features = new Features();
        private readonly UI ui = new UI();

        public AppStartupConfig(IProductInfo productInfo)
        {
            this.productInfo = productInfo;
            StartPageDescriptor = new StartPageDescriptor();
        }

        public string ApplicationName { get; set; }
        public IProductInfo ProductInfo { get { return productInfo; } }
        public Features Features { get { return features; } }
        public UI UI { get { return ui; } }
        public string ToolWindowLayoutTitle { get; set; }
        public StartPageDescriptor StartPageDescriptor { get; private set; }
        public Assembly CommandSetAssembly { get; set; }
        public string DefaultLayoutResource { get; set; }
    }

    public static class LaunchValidator
    {
        /// <summary>The product info must come from an assembly signed like the one that launches it.</summary>
        public static bool CheckIntegrity(Assembly assembly, IProductInfo productInfo)
        {
            if (assembly == null || productInfo == null)
                return false;
            byte[] expected = assembly.GetName().GetPublicKeyToken() ?? new byte[0];
            byte[] actual = productInfo.GetType().Assembly.GetName().GetPublicKeyToken() ?? new byte[0];
            return Convert.ToBase64String(expected) == Convert.ToBase64String(actual);
        }
    }

    [Serializable]
    public class OperationAbortedException : Exception
    {
    }

    /// <summary>Reads a string from a strongly typed resource class through its ResourceManager.</summary>
    public sealed class StringResourceAttribute : Attribute
    {
        private readonly Type resourceType;
        private readonly string name;

        public StringResourceAttribute(Type resourceType, string name)
        {
            this.resourceType = resourceType;
            this.name = name;
        }

        public string GetValue()
        {
            PropertyInfo property = resourceType.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return ((System.Resources.ResourceManager)property.GetValue(null, null)).GetString(name);
        }
    }

    public static class GlossaryRes
    {
        public const string OpenButton = "Open";
    }

    /// <summary>The stand-in's only licence check: no licence can be had here, so it always refuses.</summary>
    public static class LicenseCheck
    {
        public static bool IsLicensed(IProductInfo productInfo)
        {
            return false;
        }
    }
}
