// Stand-in for the common library and the studio modules' shared pieces that the studio names (not the real ones).
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Devart.Shell;
using Microsoft.Win32;

namespace Devart.Common
{
    [Serializable]
    public class MessageException : Exception
    {
        public MessageException(string message)
            : base(message)
        {
        }
    }

    public static class UnsafeNativeMethods
    {
        private static readonly IntPtr CurrentProcess = new IntPtr(-1);

        public static IntPtr GetCurrentProcess()
        {
            return CurrentProcess;
        }

        /// <summary>Ends the current process; no other process can be ended from here.</summary>
        public static bool TerminateProcess(IntPtr process, uint exitCode)
        {
            if (process != CurrentProcess)
                return false;
            Environment.Exit((int)exitCode);
            return true;
        }
    }
}

namespace Devart.DbForge
{
    public static class ErrorsRes
    {
        public const string AppStartupFailed = "The application cannot start: its installation is incomplete. Please reinstall it.";
    }

    public static class StudioSR
    {
        public const string DataImportToolCmdText = "Import Data";
        public const string OpenSqlEditorCmdText = "SQL Editor";
        public const string DesignQueryCmdText = "Design Query";
        public const string BuildPivotTableCmdText = "Build Pivot Table";
        public const string CompareDataCmdText = "Compare Data";
        public const string DesignNewReportCmdText = "Design New Report";
        public const string ExportDataToFileCmdText = "Export Data";
    }

    public interface IDataConnectionService
    {
        bool PromptAndAddConnection(Guid providerId, bool activate);
    }

    /// <summary>The data connections, kept under HKEY_CURRENT_USER\RegistryRoot\Connections.</summary>
    public sealed class DataConnectionService : Collection<string>, IDataConnectionService
    {
        public DataConnectionService()
        {
            using (RegistryKey key = ServiceManager.OpenUserKey("Connections"))
                foreach (string connection in (string[])key.GetValue("List", new string[0]))
                    Add(connection);
        }

        public bool PromptAndAddConnection(Guid providerId, bool activate)
        {
            using (Form form = new Form { Text = "New Connection", Name = "ConnectionForm", ClientSize = new System.Drawing.Size(380, 100), StartPosition = FormStartPosition.CenterScreen })
            {
                TextBox text = new TextBox { Name = "connectionString", Left = 12, Top = 32, Width = 356 };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 212, Top = 66 };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 293, Top = 66 };
                form.Controls.AddRange(new Control[] { new Label { Text = "Connection string:", Left = 12, Top = 10, Width = 356 }, text, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (form.ShowDialog(ServiceManager.Windows.DialogOwner) != DialogResult.OK || text.Text.Trim().Length == 0)
                    return false;
                Add(text.Text.Trim());
            }
            string[] list = new string[Count];
            CopyTo(list, 0);
            using (RegistryKey key = ServiceManager.OpenUserKey("Connections"))
                key.SetValue("List", list, RegistryValueKind.MultiString);
            return true;
        }
    }
}

namespace Devart.DbForge.MsSql
{
    public static class MsSqlSR
    {
        public const string StartPage_ExploreGroup = "Explore";
        public const string StartPage_AnalyseGroup = "Analyse";
        public const string StartPage_ReportGroup = "Report";
    }
}

namespace Devart.Shell
{
    public static class StudioCommandRegistry
    {
        private static readonly string[] Commands =
        {
            "NewConnectionNew", "DbForge", "New Connection",
            "ShowExplorerAndViewer", "DbForge", "Database Explorer",
            "NewMasterDetail", "MasterDetail", "Master-Detail Browser",
            "FindObject", "DbForge", "Find Object",
            "DataImportMenu", "DataImport", "Import Data",
            "NewSqlTool", "Standard", "SQL Editor",
            "NewQueryBuilderTool", "Standard", "Query Builder",
            "NewPivotGrid", "PivotGrid", "Pivot Table",
            "DataComparisonNew", "DatabaseCompare", "New Data Comparison",
            "NewReportWizard", "DataReport", "New Report",
            "OpenReport", "DataReport", "Open Report",
            "ExportDataMenu", "DataEditor", "Export Data"
        };

        public static void Setup()
        {
            ServiceManager.Commands.Define(Commands);
        }

        public static void Register(ShellApplicationBase application)
        {
            ServiceManager.Commands.BindModules(Commands);
        }
    }
}
