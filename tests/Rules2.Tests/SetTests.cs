/*
 * Exercises Patterns and Cards. Patterns splits one shape's cards into tractors, pairs and
 * singles, loses cards through Shrink and is compared with Surpass. Cards splits a whole hand into
 * one Patterns per shape and decides which cards a lead bars. Every card uses the HeartFive field
 * from ItemTests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rules2.Enums;
using Rules2.Exception;
using Rules2.Item;
using Rules2.Set;
using Xunit;
using static Rules2.Tests.ItemTests;

namespace Rules2.Tests
{
    public class SetTests
    {
        private static Patterns Spades(params ApparentPoint[] points)
        {
            return new Patterns(Hand(HeartFive, ApparentShape.SPADE, points));
        }

        private static Patterns Clubs(params ApparentPoint[] points)
        {
            return new Patterns(Hand(HeartFive, ApparentShape.CLUB, points));
        }

        [Fact]
        public void PatternsGroupPairsIntoTractors()
        {
            var group = Spades(ApparentPoint.P9, ApparentPoint.P8, ApparentPoint.P6, ApparentPoint.P9,
                ApparentPoint.P8, ApparentPoint.P6, ApparentPoint.P8);
            // Spades 9, 8 and 6 twice, plus a third 8, rank 8, 7 and 5. The 8 and 7 pairs form a
            // tractor, the 5s stay a pair and the extra 7 is a single. Groups print longest first,
            // each followed by a semicolon.
            Assert.Equal("S-8,8,7,7; S-5,5; S-7; ", group.ToString());

            var levels = new Patterns(Hand(HeartFive, ApparentShape.SPADE, ApparentPoint.P5)
                .Concat(Hand(HeartFive, ApparentShape.CLUB, ApparentPoint.P5)).ToArray());
            Assert.Equal(Shape.TRUMP, levels.Shape);
            // Spade 5 and club 5 both rank 14 in trump but differ in suit, so they stay two
            // singles rather than a pair.
            Assert.Equal(new[] { 0, 0 }, levels.ListByLength.Select(p => p.PairCount));
        }

        [Fact]
        public void PatternsRejectEmptyAndMixedShapes()
        {
            Assert.Throws<ArgumentNullException>(() => new Patterns(new List<Card>()));
            Assert.Throws<ImproperShapeException>(() => new Patterns(Hand(HeartFive, ApparentShape.SPADE, ApparentPoint.P9)
                .Concat(Hand(HeartFive, ApparentShape.CLUB, ApparentPoint.P9)).ToArray()));
        }

        [Fact]
        public void ShrinkTakesHighestCardsAndRegroups()
        {
            var expected = new[] { "S-7,7; ", "S-7; ", "" };
            for (int n = 2; n <= 4; ++n)
            {
                var group = Spades(ApparentPoint.P9, ApparentPoint.P9, ApparentPoint.P8, ApparentPoint.P8);
                // Shrink removes n cards from the chosen tractor, highest first, and regroups what
                // is left. n=2 leaves the 8s as a pair, n=3 leaves one 8, and n=4 leaves nothing.
                group.Shrink(group.ListByLength.First(), n);
                Assert.Equal(expected[n - 2], group.ToString());
                Assert.Equal(4 - n, group.CardCount);
            }

            var tractor = Spades(ApparentPoint.P9, ApparentPoint.P9, ApparentPoint.P8, ApparentPoint.P8);
            var notHeld = Spades(ApparentPoint.P3).ListByLength.First();
            // A pattern from another group is refused with InvalidOperationException, and a count
            // above the group's four cards is out of range.
            Assert.Throws<InvalidOperationException>(() => tractor.Shrink(notHeld, 1));
            Assert.Throws<ArgumentOutOfRangeException>(() => tractor.Shrink(tractor.ListByLength.First(), 5));
            // Neither refused call removes anything, so the count stays 4.
            Assert.Equal(4, tractor.CardCount);
        }

        [Fact]
        public void SurpassComparesStructure()
        {
            var lead = Clubs(ApparentPoint.J, ApparentPoint.J, ApparentPoint.P4, ApparentPoint.P4);
            var group = Clubs(ApparentPoint.P9, ApparentPoint.P9, ApparentPoint.P8, ApparentPoint.P8, ApparentPoint.P3);
            // The lead's jacks and 4s rank 10 and 4, two separate pairs. A group holding a 9-8
            // tractor plus a single surpasses it, and the check leaves all five cards in place.
            Assert.True(group.Surpass(lead));
            Assert.Equal(5, group.CardCount);

            var tractorAndSingle = Clubs(ApparentPoint.Q, ApparentPoint.Q, ApparentPoint.J, ApparentPoint.J, ApparentPoint.P4);
            var pairPairSingle = Clubs(ApparentPoint.P9, ApparentPoint.P9, ApparentPoint.P6, ApparentPoint.P6, ApparentPoint.P3);
            // Pairs ranking 8 and 5 are not adjacent, so they do not surpass a Q-J tractor with a
            // single.
            Assert.False(pairPairSingle.Surpass(tractorAndSingle));
            // A lone pair does not surpass a pair plus a single.
            Assert.False(Clubs(ApparentPoint.P9, ApparentPoint.P9).Surpass(Clubs(ApparentPoint.P6, ApparentPoint.P6, ApparentPoint.P3)));
        }

        [Fact]
        public void CardsSplitHandByShape()
        {
            var hand = new Cards(Hand(HeartFive, ApparentShape.HEART, ApparentPoint.P3, ApparentPoint.K)
                .Concat(Hand(HeartFive, ApparentShape.SPADE, ApparentPoint.P5, ApparentPoint.P9))
                .Concat(Hand(HeartFive, ApparentShape.DIAMOND, ApparentPoint.ACE))
                .Concat(new[] { new Card(ApparentShape.JOKER, ApparentPoint.JOKER_BLACK, HeartFive) }).ToArray());
            // Heart 3, heart K, spade 5 and the joker are all trump, giving 4. The spade 9 and the
            // diamond ace give 1 each, and the two remaining suits are empty.
            Assert.Equal(new[] { 4, 1, 0, 0, 1 }, hand.Shape.Select(p => p.CardCount));
            Assert.Equal(Enumerable.Range(0, 5), hand.Shape.Select(p => (int)p.Shape));
            Assert.Equal(6, hand.CardCount);

            var empty = new Cards(null);
            // A null list still yields five empty groups, each with its shape set.
            Assert.Equal(Enumerable.Range(0, 5), empty.Shape.Select(p => (int)p.Shape));
            Assert.Equal(0, empty.CardCount);
        }

        [Fact]
        public void UnableToChooseBarsWhatTheLeadRulesOut()
        {
            var lead = Clubs(ApparentPoint.J, ApparentPoint.J);
            var spade = Hand(HeartFive, ApparentShape.SPADE, ApparentPoint.P9);
            var joker = new Card(ApparentShape.JOKER, ApparentPoint.JOKER_RED, HeartFive);
            var clubs = Hand(HeartFive, ApparentShape.CLUB, ApparentPoint.P7, ApparentPoint.P7, ApparentPoint.P6, ApparentPoint.P3);
            var hand = new Cards(clubs.Concat(spade).Concat(new[] { joker }).ToArray());
            var barred = new[] { joker, spade[0], clubs[2], clubs[3] };
            // With the club pair 7-7 in hand, every card outside the 7s is barred. Assert.Equal
            // also checks the order: joker, spade, club 6, club 3.
            Assert.Equal(barred, hand.UnableToChoose(lead));

            // With only one club, that club plus any other card can fill the two slots, so nothing
            // is barred.
            Assert.Empty(new Cards(Hand(HeartFive, ApparentShape.CLUB, ApparentPoint.P3).Concat(spade).ToArray()).UnableToChoose(lead));
            var exactly = Hand(HeartFive, ApparentShape.CLUB, ApparentPoint.P6, ApparentPoint.P3);
            // With exactly two unpaired clubs, both clubs are needed, so only the spade is barred.
            Assert.Equal(spade, new Cards(exactly.Concat(spade).ToArray()).UnableToChoose(lead));
            var singles = Hand(HeartFive, ApparentShape.CLUB, ApparentPoint.P8, ApparentPoint.P6, ApparentPoint.P3);
            // With three unpaired clubs, any two may be played, so none is barred.
            Assert.Empty(new Cards(singles).UnableToChoose(lead));
            // A null lead is refused with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => hand.UnableToChoose(null));
        }
    }
}
