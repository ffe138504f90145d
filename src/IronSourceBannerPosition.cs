/// <summary>
/// Banner placements, top or bottom. Numbering starts at 1, so the default value 0 matches no
/// member.
/// </summary>
public enum IronSourceBannerPosition
{
    TOP = 1,
    BOTTOM = 2,
}
