/// <summary>
/// Holds twenty-two named string fields in a static class with no methods, so any code reads them
/// as UnicodeStrings._lineN without an instance.
/// </summary>
public static class UnicodeStrings
{
	public static string _line1 = "0123456789";
	public static string _line2 = "!?.,':()/$";
	public static string _line3 = "ABCDEFGHIJKLMNOPQRSTUVWXY";
	public static string _line4 = "Z";
	/// <summary>
	/// Unlike the others this field is const, so it cannot be reassigned; the rest are static
	/// fields that code may overwrite at run time.
	/// </summary>
	public const string _line5 = "АБВГДЃЕЖЗЅИЈКЛЉМНЊОПРСТЌУФХЦЧЏШ";
	public static string _line6 = "";
	public static string _line7 = "";
	public static string _line8 = "";
	public static string _line9 = "";
	
	public static string _line10 = "";
	public static string _line11 = "";
	
	public static string _line12 = "";
	public static string _line13 = "";
	public static string _line14 = "";
	public static string _line15 = "";
	
	public static string _line16 = "";
	public static string _line17 = "";
	
	public static string _line18 = "";
	public static string _line19 = "";
	public static string _line20 = "";
	public static string _line21 = "";
	
	public static string _line22 = "";
}
