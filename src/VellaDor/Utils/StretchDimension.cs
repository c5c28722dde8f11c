/*
 * Int-backed choice of stretching along width, height or both sides.
 */
namespace VellaDor.Utils
{
    public enum StretchDimension : int
    {
        Width = 0,
        Height = 1,
        BothSide = 2
    }
}
