/// <summary>
/// The two modes SettingsMgr.Mode can hold, with Normal as the default.
/// </summary>
public enum RenderMode
{
	Normal,
	Voxel
}
