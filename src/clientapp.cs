/// <summary>
/// Adds nothing; every behaviour comes from KBEMain.
/// </summary>
public class clientapp : KBEMain{


}
