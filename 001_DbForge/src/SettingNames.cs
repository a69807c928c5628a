/// <summary>
/// Collects the string keys for settings as compile-time constants, each value spelled as its
/// identifier with one exception noted at IgnoreCaseInCheck. Because they are const, every use is
/// copied into the calling code when it is compiled. Editing a literal therefore changes the key
/// for all callers at once, while renaming an identifier leaves the key as it was.
/// </summary>
internal static class SettingNames
{
	/// <summary>
	/// Only key strings live here; the type of each value, whether flag, colour, number or text, is
	/// left to the code that reads and writes it.
	/// </summary>
	public const string StartupAction = "StartupAction";

	public const string ShowProductTourOnStart = "ShowProductTourOnStart";

	public const string AppendDdlToActiveDocument = "AppendDdlToActiveDocument";

	public const string ShowDdlOptions = "ShowDdlOptions";

	public const string ShowColumnDetails = "ShowColumnDetails";

	public const string TableViewDefaultAction = "TableViewDefaultAction";

	public const string ProcedureFunctionDefaultAction = "ProcedureFunctionDefaultAction";

	public const string ActiveConnection = "ActiveConnection";

	public const string WriteToSqlLog = "WriteToSqlLog";

	public const string IdentifierColor = "IdentifierColor";

	public const string KeywordColor = "KeywordColor";

	/// <summary>
	/// PinDocumentByDefault and PinDocumentDbSourceObject share the PinDocument start but are
	/// distinct keys under exact comparison.
	/// </summary>
	public const string PinDocumentByDefault = "PinDocumentByDefault";

	public const string PinDocumentDbSourceObject = "PinDocumentDbSourceObject";

	public const string TextDataViewMode = "TextDataViewMode";

	public const string StopOnError = "StopOnError";

	/// <summary>
	/// ShowDataView is not a prefix of ShowTableDataView, so even prefix matching keeps these two
	/// keys apart.
	/// </summary>
	public const string ShowDataView = "ShowDataView";

	public const string ShowTableDataView = "ShowTableDataView";

	public const string RedirectToDataWindow = "RedirectToDataWindow";

	public const string ActivateDataEditor = "ActivateDataEditor";

	public const string SplittedDocumentViewLayout = "SplittedDocumentViewLayout";

	public const string DbSelectorEnabled = "DbSelectorEnabled";

	/// <summary>
	/// MaxProfilerHistorySize and the two Profiler keys after it are plain names; no limits or
	/// units for their values are defined here.
	/// </summary>
	public const string MaxProfilerHistorySize = "MaxProfilerHistorySize";

	public const string ProfilerDifferenceDelta = "ProfilerDifferenceDelta";

	public const string ProfilerPrintSqlQuery = "ProfilerPrintSqlQuery";

	/// <summary>
	/// AskCreateForeignKeyIndex and CanCreateForeignKeyIndex differ only in their first word, so a
	/// one-word slip in either literal points at the other key.
	/// </summary>
	public const string AskCreateForeignKeyIndex = "AskCreateForeignKeyIndex";

	public const string CanCreateForeignKeyIndex = "CanCreateForeignKeyIndex";

	public const string UseCreateOrReplace = "UseCreateOrReplace";

	public const string DisableConstraints = "DisableConstraints";

	public const string IgnoreColumnDefaultValues = "IgnoreColumnDefaultValues";

	public const string FormatDdlText = "FormatDdlText";

	public const string GenerateComments = "GenerateComments";

	/// <summary>
	/// A run of Include keys starts here; IncludeGrants and IncludeObjectGrants differ by one word
	/// and are separate keys.
	/// </summary>
	public const string IncludeCascadeConstraints = "IncludeCascadeConstraints";

	public const string IncludeComments = "IncludeComments";

	public const string IncludeConstraints = "IncludeConstraints";

	public const string IncludeDrop = "IncludeDrop";

	public const string IncludeEncryptedPassword = "IncludeEncryptedPassword";

	public const string IncludeGrants = "IncludeGrants";

	public const string IncludeIndexes = "IncludeIndexes";

	public const string IncludeObjectGrants = "IncludeObjectGrants";

	public const string IncludePurge = "IncludePurge";

	public const string IncludeTriggers = "IncludeTriggers";

	public const string IncludeCreateReferenceKeys = "IncludeCreateReferenceKeys";

	public const string IncludeUseDatabase = "IncludeUseDatabase";

	public const string IncludeAllSupportedObjects = "IncludeAllSupportedObjects";

	public const string RestoreUseDatabase = "RestoreUseDatabase";

	/// <summary>
	/// SynchronizationFileName, SynchronizeType, SynchronizationEditorFileName, OpenScriptInEditor
	/// and RefreshAfterSynchronization hold the same strings as the matching ToolArguments
	/// ...Option constants, so string equality holds across the two classes.
	/// </summary>
	public const string SynchronizationFileName = "SynchronizationFileName";

	public const string SynchronizeType = "SynchronizeType";

	public const string SynchronizationEditorFileName = "SynchronizationEditorFileName";

	public const string OpenScriptInEditor = "OpenScriptInEditor";

	public const string RefreshAfterSynchronization = "RefreshAfterSynchronization";

	public const string CommitToVersionControl = "CommitToVersionControl";

	public const string CommentString = "CommentString";

	/// <summary>
	/// UseSchemaNamePrefix and UseSubSchemaNamePrefix, like TargetSchemaName and
	/// TargetSubSchemaName below, are pairs of distinct keys that differ only by the Sub part.
	/// </summary>
	public const string UseSchemaNamePrefix = "UseSchemaNamePrefix";

	public const string UseSubSchemaNamePrefix = "UseSubSchemaNamePrefix";

	public const string TargetSchemaName = "TargetSchemaName";

	public const string TargetSubSchemaName = "TargetSubSchemaName";

	public const string IsTarget = "IsTarget";

	public const string SortColumnsAndConstraints = "SortColumnsAndConstraints";

	public const string CompareTextByWords = "CompareTextByWords";

	public const string IncludeConnectCommand = "IncludeConnectCommand";

	/// <summary>
	/// Same string as ToolArguments.OmitIgnoreOptions.
	/// </summary>
	public const string OmitIgnoreOptions = "OmitIgnoreOptions";

	public const string IncludeUserInfo = "IncludeUserInfo";

	public const string PlaceDataJustAfterTableDefinition = "PlaceDataJustAfterTableDefinition";

	/// <summary>
	/// InsertCommit is a prefix of InsertCommitAfter, so a StartsWith("InsertCommit") test matches
	/// both; only exact comparison separates them.
	/// </summary>
	public const string InsertCommit = "InsertCommit";

	public const string InsertCommitAfter = "InsertCommitAfter";

	public const string IncludeColumnNames = "IncludeColumnNames";

	public const string IncludePartitionClause = "IncludePartitionClause";

	public const string ListIndividualHashPartitions = "ListIndividualHashPartitions";

	public const string UseDelimiter = "UseDelimiter";

	public const string SplitAlterTable = "SplitAlterTable";

	public const string IncludeColumnsOnly = "IncludeColumnsOnly";

	/// <summary>
	/// ComparerEngineType, ComparerPath and ComparerArgs are three separate keys sharing the
	/// Comparer start.
	/// </summary>
	public const string ComparerEngineType = "ComparerEngineType";

	public const string ComparerPath = "ComparerPath";

	public const string ComparerArgs = "ComparerArgs";

	public const string CheckInconsistency = "CheckInconsistency";

	public const string IgnoreForeignKeys = "IgnoreForeignKeys";

	public const string IgnorePermissions = "IgnorePermissions";

	/// <summary>
	/// Holds "IgnoreCase", the same string as IgnoreCaseInCheck further down; see the note there.
	/// </summary>
	public const string IgnoreCase = "IgnoreCase";

	public const string IgnoreComments = "IgnoreComments";

	public const string IgnoreWhiteSpace = "IgnoreWhiteSpace";

	public const string IgnoreConstraintsNames = "IgnoreConstraintsNames";

	public const string ForceColumnOrder = "ForceColumnOrder";

	public const string CountColumnsToDropUK = "CountColumnsToDropUK";

	/// <summary>
	/// UseCustomCacheFolder and CacheFolder are separate keys; CacheFolder ends the first string
	/// rather than starting it, so prefix tests do not confuse them.
	/// </summary>
	public const string UseCustomCacheFolder = "UseCustomCacheFolder";

	public const string CacheFolder = "CacheFolder";

	public const string IsIgnoreTime = "IsIgnoreTime";

	public const string EnableShadows = "EnableShadows";

	/// <summary>
	/// EnableGrid is a prefix of EnableGridSnap, so the same caution about prefix matching applies
	/// as for InsertCommit.
	/// </summary>
	public const string EnableGrid = "EnableGrid";

	public const string EnableGridSnap = "EnableGridSnap";

	public const string GridSize = "GridSize";

	public const string BackgroundColor = "BackgroundColor";

	public const string EnableBackground = "EnableBackground";

	public const string SkinType = "SkinType";

	public const string DiagramDescribe = "DiagramDescribe";

	/// <summary>
	/// PaginalMode and PageLength are separate keys; PageLength also differs from
	/// ToolArguments.CmdCommitPageLength, whose value is "CommitPageLength".
	/// </summary>
	public const string PaginalMode = "PaginalMode";

	public const string PageLength = "PageLength";

	public const string InitialEditorMode = "InitialEditorMode";

	public const string ShowNumbersInIndicator = "ShowNumbersInIndicator";

	public const string UseExtendedDescribe = "UseExtendedDescribe";

	public const string NewLines = "NewLines";

	public const string Indentation = "Indentation";

	public const string Spacing = "Spacing";

	public const string Wrapping = "Wrapping";

	public const string WriteLog = "WriteLog";

	public const string LogFileName = "LogFileName";

	public const string SchemaMapping = "SchemaMapping";

	public const string ErrorHandlingMode = "ErrorHandlingMode";

	public const string NullText = "NullText";

	public const string ExecuteAsSingleTransaction = "ExecuteAsSingleTransaction";

	/// <summary>
	/// MruItemsCount and WindowMenuItemsCount, further down, are different keys even though both
	/// end in ItemsCount.
	/// </summary>
	public const string MruItemsCount = "MruItemsCount";

	public const string ShowSplash = "ShowSplash";

	/// <summary>
	/// CheckUpdatesOnStartup and LastCheckUpdates are distinct strings, and neither is a prefix of
	/// the other.
	/// </summary>
	public const string CheckUpdatesOnStartup = "CheckUpdatesOnStartup";

	public const string LastCheckUpdates = "LastCheckUpdates";

	/// <summary>
	/// The Product keys from here on diverge after their common Product start, so each addresses
	/// its own entry.
	/// </summary>
	public const string ProductUserLogin = "ProductUserLogin";

	public const string ProductUserPassword = "ProductUserPassword";

	public const string ProductSaveLoginInfo = "ProductSaveLoginInfo";

	public const string ProductSaveInstallation = "ProductSaveInstallation";

	public const string ProductJustDownload = "ProductJustDownload";

	public const string ProductUpdatePath = "ProductUpdatePath";

	public const string DownloadedProductVersion = "DownloadedProductVersion";

	public const string IsRegisteredProduct = "IsRegisteredProduct";

	public const string ProductUpdateFolder = "ProductUpdateFolder";

	public const string CanAutoUpdate = "CanAutoUpdate";

	public const string ShowStatusBar = "ShowStatusBar";

	public const string ActiveShortcutScheme = "ActiveShortcutScheme";

	public const string ShowEventTime = "ShowEventTime";

	public const string WindowMenuItemsCount = "WindowMenuItemsCount";

	public const string UseEncodingFileDialog = "UseEncodingFileDialog";

	public const string DefaultHelpType = "DefaultHelpType";

	public const string VisualStyle = "VisualStyle";

	public const string TraceLevel = "TraceLevel";

	/// <summary>
	/// FromAddress and the Smtp-prefixed keys after it are separate strings; ModuleNames.Smtp is
	/// the bare string "Smtp", which equals none of them.
	/// </summary>
	public const string FromAddress = "FromAddress";

	public const string SmtpServer = "SmtpServer";

	public const string SmtpPort = "SmtpPort";

	public const string SmtpTimeout = "SmtpTimeout";

	public const string SmtpRequireAuthentication = "SmtpRequireAuthentication";

	public const string SmtpAuthenticationName = "SmtpAuthenticationName";

	public const string SmtpAuthenticationPassword = "SmtpAuthenticationPassword";

	public const string SmtpEnableSsl = "SmtpEnableSsl";

	/// <summary>
	/// The three Mapping keys are separate from IgnoreCase: MappingIgnoreCase contains "IgnoreCase"
	/// but is not equal to it.
	/// </summary>
	public const string MappingIgnoreCase = "MappingIgnoreCase";

	public const string MappingIgnoreUnderscores = "MappingIgnoreUnderscores";

	public const string MappingIgnoreSpaces = "MappingIgnoreSpaces";

	public const string IgnoreBlobColumns = "IgnoreBlobColumns";

	/// <summary>
	/// IgnoreColumnsByMask, IncludeObjectsByMask and ExcludeObjectsByMask differ from
	/// MappingColumnsMask, IncludeObjectsMask and ExcludeObjectsMask below, so the ByMask keys and
	/// the Mask keys never collide.
	/// </summary>
	public const string IgnoreColumnsByMask = "IgnoreColumnsByMask";

	public const string IncludeObjectsByMask = "IncludeObjectsByMask";

	public const string ExcludeObjectsByMask = "ExcludeObjectsByMask";

	public const string MappingColumnsMask = "MappingColumnsMask";

	public const string IncludeObjectsMask = "IncludeObjectsMask";

	public const string ExcludeObjectsMask = "ExcludeObjectsMask";

	public const string CompareTables = "CompareTables";

	public const string CompareViews = "CompareViews";

	/// <summary>
	/// As with InsertCommit, RoundFloatTypes is a prefix of RoundFloatTypesUpTo, so only exact
	/// comparison keeps them apart.
	/// </summary>
	public const string RoundFloatTypes = "RoundFloatTypes";

	public const string RoundFloatTypesUpTo = "RoundFloatTypesUpTo";

	public const string IgnoreTrailingSpaces = "IgnoreTrailingSpaces";

	public const string CompareClrTypesAsBinary = "CompareClrTypesAsBinary";

	/// <summary>
	/// CheckDifferent, CheckOnlyInSource, CheckOnlyInTarget and CheckIdentical are four distinct
	/// keys; the IgnoreCaseInCheck entry after them adds no fifth, since its string is IgnoreCase.
	/// </summary>
	public const string CheckDifferent = "CheckDifferent";

	public const string CheckOnlyInSource = "CheckOnlyInSource";

	public const string CheckOnlyInTarget = "CheckOnlyInTarget";

	public const string CheckIdentical = "CheckIdentical";

	/// <summary>
	/// Its value is "IgnoreCase", not "IgnoreCaseInCheck". It is the only constant here whose
	/// string differs from its identifier, and it is the same key as IgnoreCase, so reading or
	/// writing under either name uses one key.
	/// </summary>
	public const string IgnoreCaseInCheck = "IgnoreCase";

	public const string DropCheckConstraints = "DropCheckConstraints";

	public const string FileStoragePath = "FileStoragePath";

	/// <summary>
	/// SynchronizeViaFiles shares only the Synchronize start with SynchronizeType; the two are
	/// separate keys.
	/// </summary>
	public const string SynchronizeViaFiles = "SynchronizeViaFiles";

	public const string CheckConcurrencyUpdates = "CheckConcurrencyUpdates";
}
