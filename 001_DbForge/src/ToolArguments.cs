/// <summary>
/// Collects option names, short command words, report names, file names and format strings as
/// public compile-time constants. Unlike SettingNames, many values differ from their identifiers,
/// and Cmd names map to short lowercase words such as "micolmask". Being public const, each value
/// is copied into any referencing assembly at compile time and stays there until that assembly is
/// rebuilt.
/// </summary>
public static class ToolArguments
{
	public const string SynchronizeTypeOption = "SynchronizeType";

	public const string SynchronizationEditorFileNameOption = "SynchronizationEditorFileName";

	public const string SynchronizationFileNameOption = "SynchronizationFileName";

	public const string OpenScriptInEditorOption = "OpenScriptInEditor";

	public const string RefreshAfterSynchronizationOption = "RefreshAfterSynchronization";

	public const string BackupDatabaseOption = "BackupDatabase";

	public const string BackupPathNameOption = "BackupPathName";

	public const string GenerateScriptHeaderOption = "GenerateScriptHeader";

	public const string DisableObjectKeysOption = "DisableObjectKeys";

	public const string DisableForeignKeysOption = "DisableForeignKeys";

	public const string DisableDmlTriggersOption = "DisableDmlTriggers";

	public const string DropKeysOption = "DropKeys";

	/// <summary>
	/// RestoreConstraintsWithCheck and UseCommitMode lack the Option suffix but hold PascalCase
	/// strings like the ...Option constants.
	/// </summary>
	public const string RestoreConstraintsWithCheck = "RestoreConstraintsWithCheck";

	public const string UseCommitMode = "UseCommitMode";

	public const string CmdCommitPageLength = "CommitPageLength";

	public const string OmitIgnoreOptions = "OmitIgnoreOptions";

	public const string ExcludeComments = "ExcludeComments";

	/// <summary>
	/// CmdArgsFileShema and CmdArgsFileData are bare file names with no directory, so they resolve
	/// against whatever base path the caller combines them with.
	/// </summary>
	public const string CmdArgsFileShema = "SchemaCompareArgs.txt";

	public const string CmdArgsFileData = "DataCompareArgs.txt";

	public const string CmdSynchronize = "sync";

	public const string CmdReport = "report";

	public const string CmdReportFormat = "reportformat";

	public const string CmdLog = "log";

	/// <summary>
	/// The three mask words differ from SettingNames' IgnoreColumnsByMask, IncludeObjectsByMask and
	/// ExcludeObjectsByMask strings, so values cannot be matched across the two classes by string.
	/// </summary>
	public const string CmdIgnoreColumnsByMask = "micolmask";

	public const string CmdIncludeObjectsByMask = "miobjmask";

	public const string CmdExcludeObjectsByMask = "meobjmask";

	public const string CmdCompFile = "compfile";

	public const string CmdSource = "source";

	public const string CmdTarget = "target";

	public const string CmdOptions = "options";

	public const string CmdExcludeDependencies = "ExcludeDependencies";

	public const string CmdGroupMode = "groupby";

	public const string Snapshot = "snapshot";

	public const string Backup = "backup";

	public const string Connection = "connection";

	public const string Server = "server";

	public const string BackupSetId = "setid";

	public const string HtmlReportFormat = "html";

	public const string XlsReportFormat = "xls";

	public const string Host = "host";

	public const string Port = "port";

	public const string CharSet = "charset";

	public const string DbProject = "dbProject";

	public const string SID = "sid";

	public const string Mode = "mode";

	public const string Home = "home";

	public const string CmdSchemas = "schemas";

	public const string ReportBlockSynchronization = "Synchronization";

	public const string ReportRecordSyncAction = "SyncAction";

	public const string ReportRecordSyncResult = "SyncResult";

	/// <summary>
	/// The only int among these constants; every other member is a string.
	/// </summary>
	public const int BigBlobSize = 5242880;

	public const string DataCompareArgument = "datacompare";

	public const string SchemaCompareArgument = "schemacompare";

	/// <summary>
	/// Both formats are strings, so any ordering on them is textual: ordinally "10.0" sorts before
	/// "2.0" because '1' precedes '2'.
	/// </summary>
	public const string DataCompareFileFormat = "2.0";

	public const string SchemaCompareFileFormat = "1.5";
}
