/*
 * Lists banner sizes numbered 1 to 5. The tablet size is marked obsolete, so using it raises a
 * compiler warning.
 */
using System;

public enum IronSourceBannerSize
{
    BANNER = 1,
    LARGE_BANNER = 2,
    RECTANGLE_BANNER = 3,
    [ObsoleteAttribute] TABLET_BANNER = 4,
    SMART_BANNER = 5,
}
