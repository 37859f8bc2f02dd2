/// <summary>
/// Three layer names with their numbers: BackStage 8, UI_Bottom 9, Pickup 10.
/// </summary>
public class LayerName
{
	public const string BackStage = "BackStage";
	public const string UI_Bottom = "UI_Bottom";
	public const string Pickup = "Pickup";
	
	public const int LAYER_PICK_UP = 10;
	public const int LAYER_UI_BOTTOM = 9;
	public const int LAYER_BACK_STAGE = 8;
}
