/*
 * Runs one hand through the library's main queries and prints each answer: the hand grouped by
 * shape, the check against a two-card club lead, and the five-card discard sets. Every Card,
 * including the lead's, is built with the same Field object, so each printed shape and point is
 * computed relative to that Field.
 */
using System;
using System.Collections.Generic;
using Rules2.Enums;
using Rules2.Item;
using Rules2.Set;

namespace Rules2.Example
{
    /// <summary>
    /// Builds one hand under hearts with level 5 and prints what the library says of it.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var field = new Field(ApparentShape.HEART, ApparentPoint.P5);
            var hand = new Cards(new List<Card>
            {
                new Card(ApparentShape.JOKER, ApparentPoint.JOKER_RED, field),
                new Card(ApparentShape.HEART, ApparentPoint.P5, field),
                new Card(ApparentShape.SPADE, ApparentPoint.P5, field),
                new Card(ApparentShape.HEART, ApparentPoint.K, field),
                new Card(ApparentShape.SPADE, ApparentPoint.P9, field),
                new Card(ApparentShape.SPADE, ApparentPoint.P9, field),
                new Card(ApparentShape.SPADE, ApparentPoint.P8, field),
                new Card(ApparentShape.SPADE, ApparentPoint.P8, field),
                new Card(ApparentShape.SPADE, ApparentPoint.P3, field),
                new Card(ApparentShape.CLUB, ApparentPoint.Q, field),
                new Card(ApparentShape.CLUB, ApparentPoint.P7, field),
                new Card(ApparentShape.CLUB, ApparentPoint.P7, field),
                new Card(ApparentShape.CLUB, ApparentPoint.P3, field),
                new Card(ApparentShape.DIAMOND, ApparentPoint.ACE, field),
            });
            Console.WriteLine("Field {0}, {1} cards", field, hand.CardCount);
            // Steps through the Shape values from TRUMP to DIAMOND by incrementing the enum.
            // Casting to int indexes hand.Shape, which SetTests shows holds one group per shape at
            // the index equal to that shape's value.
            for (Shape s = Shape.TRUMP; s <= Shape.DIAMOND; ++s)
            {
                Console.WriteLine("  {0}: {1}", s, hand.Shape[(int)s]);
            }

            // The two club jacks form a pair, so the lead asks for two clubs.
            var lead = new Patterns(new List<Card>
            {
                new Card(ApparentShape.CLUB, ApparentPoint.J, field),
                new Card(ApparentShape.CLUB, ApparentPoint.J, field),
            });
            Console.WriteLine("Lead {0}", lead);
            // Lists the hand's cards that may not be played on this pair. In the matching SetTests
            // case, a hand holding a club pair has every card outside that pair barred.
            Console.WriteLine("  barred: {0}", string.Join(" ", hand.UnableToChoose(lead)));
            // The hand's group for the lead's shape is picked by index, here the club group.
            Console.WriteLine("  {0} surpass the lead: {1}", lead.Shape, hand.Shape[(int)lead.Shape].Surpass(lead));

            Console.WriteLine("Discard sets of 5:");
            // The second argument is the number of cards in each set, and each printed
            // ReturnSolution is one candidate set.
            foreach (FiveCross.ReturnSolution solution in FiveCross.Return(hand, 5))
            {
                Console.WriteLine("  {0}", solution);
            }
        }
    }
}
