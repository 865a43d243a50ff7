/*
 * Checks FiveCross.Return under a Field with diamonds as trump and 2 as level, comparing each
 * returned set to one assembled from the same Card objects. The first case traces which sets a
 * many-suit hand yields. The second shows how a set is topped up with trumps and which counts are
 * refused.
 */
using System;
using System.Linq;
using Rules2.Enums;
using Rules2.Item;
using Rules2.Set;
using Xunit;
using static Rules2.Tests.ItemTests;

namespace Rules2.Tests
{
    public class FiveCrossTests
    {
        private static readonly Field DiamondTwo = new Field(ApparentShape.DIAMOND, ApparentPoint.P2);

        /// <summary>
        /// Concatenates the given arrays in order into a fresh ReturnSolution. The asserts compare
        /// with ReturnSolution's == operator.
        /// </summary>
        private static FiveCross.ReturnSolution Solution(params Card[][] parts)
        {
            var solution = new FiveCross.ReturnSolution();
            solution.CardList.AddRange(parts.SelectMany(p => p));
            return solution;
        }

        [Fact]
        public void ReturnStartsAtEachSuitAndDropsRepeats()
        {
            var clubs = Hand(DiamondTwo, ApparentShape.CLUB, ApparentPoint.ACE, ApparentPoint.K, ApparentPoint.Q,
                ApparentPoint.J, ApparentPoint.P10, ApparentPoint.P9);
            var spades = Hand(DiamondTwo, ApparentShape.SPADE, ApparentPoint.P8, ApparentPoint.P7, ApparentPoint.P6);
            var heart = Hand(DiamondTwo, ApparentShape.HEART, ApparentPoint.P4);
            var joker = new[] { new Card(ApparentShape.JOKER, ApparentPoint.JOKER_RED, DiamondTwo) };
            var hand = new Cards(clubs.Concat(spades).Concat(heart).Concat(joker).ToArray());

            var sets = FiveCross.Return(hand, 5);
            // The hand holds clubs ace down to 9, spades 8, 7 and 6, the heart 4 and a red joker,
            // and three distinct five-card sets come back.
            Assert.Equal(3, sets.Count);
            // Worked sets: clubs K down to 9; then the three spades, the heart 4 and the club 9;
            // then the heart 4 with clubs Q down to 9. The club ace and the red joker appear in
            // none of them.
            Assert.True(sets[0] == Solution(clubs.Skip(1).ToArray()));
            Assert.True(sets[1] == Solution(spades, heart, clubs.Skip(5).ToArray()));
            Assert.True(sets[2] == Solution(heart, clubs.Skip(2).ToArray()));
        }

        [Fact]
        public void ReturnFillsWithLowestTrumpsAndRejectsBadCounts()
        {
            var spade = Hand(DiamondTwo, ApparentShape.SPADE, ApparentPoint.P8);
            var trumps = Hand(DiamondTwo, ApparentShape.DIAMOND, ApparentPoint.P3, ApparentPoint.P4)
                .Concat(new[] { new Card(ApparentShape.JOKER, ApparentPoint.JOKER_BLACK, DiamondTwo) }).ToArray();
            var hand = new Cards(spade.Concat(trumps).ToArray());

            var sets = FiveCross.Return(hand, 3);
            Assert.Single(sets);
            // With count 3 the single set is the spade 8 plus the diamond 3 and 4, which are the
            // lowest trumps. The black joker is left out.
            Assert.True(sets[0] == Solution(spade, trumps.Take(2).ToArray()));
            Assert.Throws<ArgumentException>(() => FiveCross.Return(hand, 0));
            // Both 0 and a count larger than this four-card hand throw ArgumentException.
            Assert.Throws<ArgumentException>(() => FiveCross.Return(hand, 5));
        }
    }
}
