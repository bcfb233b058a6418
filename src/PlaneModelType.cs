/// <summary>
/// The model a plane shows (PlaneCtrl.SetModelType).
/// </summary>
public enum PlaneModelType
{
	UI,
	Visual,
	VisualHit,
	Preview
}
