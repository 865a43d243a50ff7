/*
 * Checks how a Card's Shape and Point are derived from its Field and which card lists Pattern
 * accepts or refuses. The Hand helper and HeartFive are shared with the other test classes through
 * using static.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rules2.Enums;
using Rules2.Exception;
using Rules2.Item;
using Xunit;

namespace Rules2.Tests
{
    public class ItemTests
    {
        internal static readonly Field HeartFive = new Field(ApparentShape.HEART, ApparentPoint.P5);

        /// <summary>
        /// Cards of one suit under a Field, one per point.
        /// </summary>
        internal static Card[] Hand(Field field, ApparentShape shape, params ApparentPoint[] points)
        {
            // Cards come out in the order of the points given, so repeating a point yields two
            // distinct Card objects of the same rank.
            return points.Select(p => new Card(shape, p, field)).ToArray();
        }

        [Fact]
        public void CardRanksUnderField()
        {
            var red = new Card(ApparentShape.JOKER, ApparentPoint.JOKER_RED, HeartFive);
            Assert.Equal(Shape.TRUMP, red.Shape);
            // On this scale the red joker ranks 17, the black joker 16, the heart 5 (level in the
            // trump suit) 15, and a level card of another suit 14, which also counts as trump.
            Assert.Equal(17, red.Point);
            Assert.Equal(16, new Card(ApparentShape.JOKER, ApparentPoint.JOKER_BLACK, HeartFive).Point);
            Assert.Equal(15, new Card(ApparentShape.HEART, ApparentPoint.P5, HeartFive).Point);
            var offLevel = new Card(ApparentShape.SPADE, ApparentPoint.P5, HeartFive);
            Assert.Equal(Shape.TRUMP, offLevel.Shape);
            Assert.Equal(14, offLevel.Point);
            // A non-level heart is trump because hearts are the trump suit here.
            Assert.Equal(Shape.TRUMP, new Card(ApparentShape.HEART, ApparentPoint.P3, HeartFive).Shape);
            var spades = Hand(HeartFive, ApparentShape.SPADE, ApparentPoint.P4, ApparentPoint.P6, ApparentPoint.ACE);
            Assert.All(spades, c => Assert.Equal(Shape.SPADE, c.Shape));
            // Ranks skip the level: spade 4 stays 4, spade 6 becomes 5, and the ace becomes 13.
            Assert.Equal(new[] { 4, 5, 13 }, spades.Select(c => c.Point));

            var noTrumpSuit = new Field(ApparentShape.JOKER, ApparentPoint.P5);
            // With JOKER as the field shape there is no trump suit, so an off-suit level card gets
            // 15 and hearts keep their own shape.
            Assert.Equal(15, new Card(ApparentShape.SPADE, ApparentPoint.P5, noTrumpSuit).Point);
            Assert.Equal(Shape.HEART, new Card(ApparentShape.HEART, ApparentPoint.P3, noTrumpSuit).Shape);
            // Field refuses a joker point as the level and a shape value outside the enum.
            Assert.Throws<ArgumentOutOfRangeException>(() => new Field(ApparentShape.HEART, ApparentPoint.JOKER_RED));
            Assert.Throws<ArgumentOutOfRangeException>(() => new Field((ApparentShape)9, ApparentPoint.P2));
        }

        [Fact]
        public void PatternAcceptsSinglePairAndTractor()
        {
            var single = new Pattern(Hand(HeartFive, ApparentShape.SPADE, ApparentPoint.P9));
            Assert.Equal(0, single.PairCount);
            // ToString gives the shape letter and then the points. Spade 9 prints as 8 because the
            // level 5 is skipped.
            Assert.Equal("S-8", single.ToString());
            var levelPair = new Pattern(Hand(HeartFive, ApparentShape.SPADE, ApparentPoint.P5, ApparentPoint.P5));
            // In trump, level cards from a side suit show that suit in brackets.
            Assert.Equal("T-14(S),14(S)", levelPair.ToString());
            var tractor = new Pattern(Hand(HeartFive, ApparentShape.SPADE, ApparentPoint.P8, ApparentPoint.P9, ApparentPoint.P8, ApparentPoint.P9));
            Assert.Equal(2, tractor.PairCount);
            Assert.Equal("S-8,8,7,7", tractor.ToString());
            // A Pattern copied through its constructor is found in a HashSet holding the original,
            // so equality and hashing follow the cards.
            Assert.Contains(new Pattern(tractor), new HashSet<Pattern> { tractor });
            var aceToLevel = new Pattern(Hand(HeartFive, ApparentShape.HEART, ApparentPoint.ACE, ApparentPoint.ACE)
                .Concat(levelPair.Card).ToArray());
            Assert.Equal("T-14(S),14(S),13,13", aceToLevel.ToString());
        }

        [Fact]
        public void PatternRejectsGapsMixedShapesAndOddCounts()
        {
            // Spade 9s and 7s rank 8 and 6, so the two pairs are not adjacent.
            Assert.Throws<ImproperPointException>(() => new Pattern(Hand(HeartFive, ApparentShape.SPADE,
                ApparentPoint.P9, ApparentPoint.P9, ApparentPoint.P7, ApparentPoint.P7)));
            Assert.Throws<ImproperShapeException>(() => new Pattern(
                Hand(HeartFive, ApparentShape.SPADE, ApparentPoint.P9).Concat(Hand(HeartFive, ApparentShape.CLUB, ApparentPoint.P9)).ToArray()));
            // Three equal cards are refused with ArgumentException rather than a point or shape
            // error.
            Assert.Throws<ArgumentException>(() => new Pattern(Hand(HeartFive, ApparentShape.SPADE,
                ApparentPoint.P9, ApparentPoint.P9, ApparentPoint.P9)));
        }
    }
}
