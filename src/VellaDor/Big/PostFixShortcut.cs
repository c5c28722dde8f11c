/*
 * Suffixes of the short number format: the member at index i stands for 10^(3i), so K is a
 * thousand, M a million, B a billion, T a trillion, then aa to az. Index 0 has no suffix.
 */
namespace VellaDor.Big
{
    public enum PostFixShortcut
    {
        None = 0,
        K, M, B, T,
        aa, ab, ac, ad, ae, af, ag, ah, ai, aj, ak, al, am,
        an, ao, ap, aq, ar, @as, at, au, av, aw, ax, ay, az
    }
}
