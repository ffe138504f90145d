/// <summary>
/// Selects which transform property to act on, position, rotation or scale, numbered 0 to 2 by
/// default.
/// </summary>
public enum TransformProperty
{
    POSITION,
    ROTATION,
    SCALE
}
