/// <summary>
/// Three provider choices with implicit values 0, 1 and 2 by declaration order.
/// </summary>
public enum AnalyticProvider
{
    Google,
    Flury,
    Adjust,
}
