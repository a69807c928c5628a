/// <summary>
/// Four slots with explicit values 0 through 3, matching declaration order.
/// </summary>
internal enum PanelSlot
{
	Primary = 0,
	Secondary = 1,
	Tertiary = 2,
	Quaternary = 3
}
