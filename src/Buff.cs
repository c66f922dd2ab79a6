/// <summary>
/// A timed +20% a house can have; the names are sent to the buff panel as its show value.
/// </summary>
public enum Buff
{
    Null = 0,
    Earning,
    Fame,
    CD,
    Speed,
}
