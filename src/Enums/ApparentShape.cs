/*
 * Printed suit: JOKER (0) for both jokers, then the four suits 1 to 4.
 */
namespace Rules2.Enums
{
    public enum ApparentShape
    {
        JOKER = 0,
        SPADE = 1,
        HEART = 2,
        CLUB = 3,
        DIAMOND = 4,
    }
}
