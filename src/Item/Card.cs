/*
 * Card is a value that keeps its printed suit and rank. From a Field's trump suit and level rank
 * it works out the effective Shape and Point used in play. Jokers, trump-suit cards and level-rank
 * cards all become TRUMP, and Point ranks jokers above level cards, which rank above the rest.
 * CompareTo sorts by Shape, then by highest Point first, then by printed suit. == and Equals use
 * CompareTo, so the printed rank is never compared directly.
 */
using System;
using Rules2.Exception;
using Rules2.Enums;

namespace Rules2.Item
{
    public struct Card : IComparable<Card>
    {
        public readonly Shape Shape;
        public readonly int Point;
        public readonly ApparentShape ApparentShape;
        public readonly ApparentPoint ApparentPoint;

        /// <summary>
        /// Shape and Point are fixed here from the given Field, so a card keeps the values of the
        /// Field it was built with.
        /// </summary>
        public Card(ApparentShape apparentShape, ApparentPoint apparentPoint, Field field)
        {
            this.ApparentShape = apparentShape;
            this.ApparentPoint = apparentPoint;
            this.Shape = ShapeFromApparent(apparentShape, apparentPoint, field);
            this.Point = PointFromApparent(apparentShape, apparentPoint, field);
        }

        public override string ToString()
        {
            return string.Format("{0}.{1}", this.Shape, Point);
        }

        /// <summary>
        /// TRUMP sorts first, then SPADE to DIAMOND, and within a shape a higher Point sorts
        /// earlier. The printed-suit tie-break keeps level cards of different suits apart: heart
        /// and club level cards are both TRUMP with 14, but they are not equal.
        /// </summary>
        public int CompareTo(Card other)
        {
            if (Shape != other.Shape)
            {
                if (Shape > other.Shape) return 1;
                return -1;
            }
            if (Point != other.Point)
            {
                if (Point > other.Point) return -1;
                return 1;
            }
            if (ApparentShape != other.ApparentShape)
            {
                if (ApparentShape > other.ApparentShape) return 1;
                return -1;
            }
            return 0;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is Card)) return false;
            return (this == (Card)obj);
        }

        public override int GetHashCode()
        {
            return Shape.GetHashCode() ^ Point.GetHashCode() ^ ApparentShape.GetHashCode() ^ ApparentPoint.GetHashCode();
        }

        public static bool operator ==(Card a, Card b)
        {
            return a.CompareTo(b) == 0;
        }

        public static bool operator !=(Card a, Card b)
        {
            return !(a == b);
        }

        private static bool IsTrump(ApparentShape apparentShape, ApparentPoint apparentPoint, Field field)
        {
            if (apparentPoint == ApparentPoint.JOKER_RED || apparentPoint == ApparentPoint.JOKER_BLACK) return true;
            if (field.TrumpShape == apparentShape) return true;
            if (field.TrumpPoint == apparentPoint) return true;
            return false;
        }

        private static Shape ShapeFromApparent(ApparentShape apparentShape, ApparentPoint apparentPoint, Field field)
        {
            if (!IsTrump(apparentShape, apparentPoint, field))
            {
                return (Shape)apparentShape;
            }
            return Shape.TRUMP;
        }
        private static int PointFromApparent(ApparentShape apparentShape, ApparentPoint apparentPoint, Field field)
        {
            if (apparentPoint == ApparentPoint.JOKER_RED) return 17;
            if (apparentPoint == ApparentPoint.JOKER_BLACK) return 16;
            if (apparentPoint == field.TrumpPoint)
            {
                if (apparentShape == field.TrumpShape) return 15;
                // When a trump suit is set, level cards of the other suits score 14, one below the
                // trump suit's 15. With TrumpShape JOKER the next line gives every level card 15.
                if (field.TrumpShape != ApparentShape.JOKER) return 14;
                return 15;
            }
            // Other cards rank 2 to 13 with the level point taken out, so the level's neighbours
            // become adjacent for tractors, and so do the trump ace at 13 and the off-suit level
            // cards at 14. With level P5 (value 4), P4 rises from 3 to 4 and P6 stays at 5.
            int valAppPoint = ValueFromApparentPoint(apparentPoint);
            int valTrump = ValueFromApparentPoint(field.TrumpPoint);
            // Equality can't occur here, because level cards already returned above, so in effect
            // only ranks below the level go up by one.
            if (valAppPoint <= valTrump) return valAppPoint + 1;
            else return valAppPoint;
        }

        /// <summary>
        /// Maps ace to 13 and P2 to K to 1 to 12; PointFromApparent handles jokers before calling
        /// this, so their cases are not reached from there.
        /// </summary>
        private static int ValueFromApparentPoint(ApparentPoint apparentPoint)
        {
            switch (apparentPoint)
            {
                case ApparentPoint.JOKER_BLACK:
                    return 14;
                case ApparentPoint.JOKER_RED:
                    return 15;
                case ApparentPoint.ACE:
                    return 13;
                default:
                    return (int)apparentPoint - 1;
            }
        }
    }
}
