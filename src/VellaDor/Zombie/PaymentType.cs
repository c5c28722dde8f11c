/*
 * Byte values for the currency a price is paid in: gas, survivors or diamonds.
 */
namespace VellaDor.Zombie
{
    public enum PaymentType : byte
    {
        Gas = 0,
        Survivor = 1,
        Diamond = 2
    }
}
