/*
 * Effective suit after trump rules: TRUMP is 0, and the suits reuse the ApparentShape values.
 */
namespace Rules2.Enums
{
    public enum Shape
    {
        NOT_SPECIFIED = -2,
        MIXED = -1,
        TRUMP = 0,
        SPADE = 1,
        HEART = 2,
        CLUB = 3,
        DIAMOND = 4,
    }
}
