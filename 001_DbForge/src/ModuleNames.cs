/// <summary>
/// Holds module names as string constants whose values match their identifiers exactly, so callers
/// share one compile-checked spelling instead of repeating literals; all eleven values are
/// distinct.
/// </summary>
internal static class ModuleNames
{
	public const string DbExplorer = "DbExplorer";

	public const string DdlGlobal = "DdlGlobal";

	public const string Document = "Document";

	public const string Profiler = "Profiler";

	public const string SchemaCompareDocument = "SchemaCompareDocument";

	public const string DataComparisonCommon = "DataComparisonCommon";

	public const string Diagramming = "Diagramming";

	public const string DbEditor = "DbEditor";

	public const string ObjectViewer = "ObjectViewer";

	public const string Shell = "Shell";

	public const string Smtp = "Smtp";
}
