/// <summary>
/// Holds shared integer and string constants; GuiMask and LandMask turn layers 30 and 10 into
/// single-bit masks by shifting 1.
/// </summary>
public static class Const
{
	public const int Rider = 8;
	public const int Bike = 9;
	public const int Land = 10;
	
	public const string Effects = "Effects";
	public const string Music = "Music";
	public const string Control = "Control";
	
	public const int Gui = 30;
	
	/// <summary>
	/// LayerMask = 1 << Const.Gui;
	/// </summary>
	public const int GuiMask = 1 << Gui;
	public const int LandMask = 1 << Land;
}
