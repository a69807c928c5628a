// Stand-in for the host shell framework's service registry and its services (not the real framework).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Devart.Shell
{
    public delegate void ServiceCreatedEventHandler(Guid serviceId, object instance);

    public interface ITextEditorService
    {
        void OpenText(string caption, string text);
    }

    public interface IPropertyBrowserService
    {
        bool AllowShowDescription { get; set; }
    }

    public interface IOptionGroup
    {
        object GetDefaultValue(string name);
    }

    public interface IOptionPage
    {
        void LoadSettings();

        void SaveSettings();
    }

    public static class ServiceManager
    {
        private static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public static event ServiceCreatedEventHandler ServiceCreated;

        public static ShellApplicationBase Shell { get; private set; }
        public static CultureInfo CultureInfo { get { return CultureInfo.CurrentUICulture; } }
        public static OptionService Options { get { return GetService<OptionService>(); } }
        public static IWindowService Windows { get { return GetService<IWindowService>(); } }
        public static CommandService Commands { get { return GetService<CommandService>(); } }
        public static WaitService Wait { get { return GetService<WaitService>(); } }
        public static MessageService Messages { get { return GetService<MessageService>(); } }
        public static DocumentService Documents { get { return GetService<DocumentService>(); } }
        public static IPropertyBrowserService PropertyBrowser { get { return GetService<IPropertyBrowserService>(); } }

        public static T GetService<T>() where T : class
        {
            object service;
            return services.TryGetValue(typeof(T), out service) ? (T)service : null;
        }

        public static T TryGetService<T>() where T : class
        {
            return GetService<T>();
        }

        public static void TraceException(object sender, Exception ex)
        {
            Trace.WriteLine(sender + ": " + ex);
        }

        internal static void AddService<T>(T instance) where T : class
        {
            services[typeof(T)] = instance;
            ServiceCreatedEventHandler handler = ServiceCreated;
            if (handler != null)
                handler(typeof(T).GUID, instance);
        }

        /// <summary>Each application starts with no services and no listeners.</summary>
        internal static void Reset(ShellApplicationBase shell)
        {
            services.Clear();
            ServiceCreated = null;
            Shell = shell;
        }

        internal static RegistryKey OpenUserKey(string name)
        {
            return Registry.CurrentUser.CreateSubKey(Shell.RegistryRoot + name);
        }
    }

    /// <summary>Option values kept under HKEY_CURRENT_USER\RegistryRoot\Options\group.</summary>
    public sealed class OptionService
    {
        public object GetValue(string group, string name)
        {
            object value;
            using (RegistryKey key = ServiceManager.OpenUserKey("Options\\" + group))
                value = key.GetValue(name);
            object defaultValue = GetDefaultValue(group, name);
            if (value == null || defaultValue == null)
                return value ?? defaultValue;
            if (defaultValue is Enum)
                return Enum.Parse(defaultValue.GetType(), value.ToString());
            return Convert.ChangeType(value, defaultValue.GetType(), CultureInfo.InvariantCulture);
        }

        public object GetDefaultValue(string group, string name)
        {
            IOptionGroup optionGroup = ServiceManager.Shell.CreateOptionGroup(group);
            return optionGroup == null ? null : optionGroup.GetDefaultValue(name);
        }

        public void SetValue(string group, string name, object value)
        {
            using (RegistryKey key = ServiceManager.OpenUserKey("Options\\" + group))
                key.SetValue(name, Convert.ToString(value, CultureInfo.InvariantCulture));
        }
    }

    public sealed class WaitService
    {
        private int depth;

        public void Start()
        {
            depth++;
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Stop()
        {
            if (--depth == 0)
                Cursor.Current = Cursors.Default;
        }
    }

    /// <summary>Shows a message in a plain dialog with an OK button.</summary>
    public sealed class MessageService
    {
        public void ShowError(IWin32Window owner, string text)
        {
            Show(owner, text);
        }

        public void ShowMessage(string text)
        {
            Show(null, text);
        }

        private static void Show(IWin32Window owner, string text)
        {
            using (Form form = new Form())
            {
                form.Text = ServiceManager.Shell.ApplicationName;
                form.Name = "MessageForm";
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ClientSize = new System.Drawing.Size(360, 110);
                Label label = new Label { Name = "message", Text = text, Left = 12, Top = 12, Width = 336, Height = 50 };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 273, Top = 74 };
                form.Controls.AddRange(new Control[] { label, ok });
                form.AcceptButton = ok;
                form.ShowDialog(owner);
            }
        }
    }
}
