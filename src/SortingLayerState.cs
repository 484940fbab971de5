/// <summary>
/// The sorting layers a win symbol can be drawn on; LayerOrder.layerNames gives each one's layer
/// name.
/// </summary>
public enum SortingLayerState
{
	Cube,
	BackCube,
	FrontCube,
	WinAnimation,
	WinAnimationSpecial,
	Foreground
}
