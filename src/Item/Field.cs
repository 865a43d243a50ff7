/*
 * Holds the trump suit and the level rank that Card uses to work out each card's effective Shape
 * and Point.
 */
using System;
using Rules2.Enums;

namespace Rules2.Item
{
    public struct Field
    {
        public readonly ApparentShape TrumpShape;
        public readonly ApparentPoint TrumpPoint;
        
        /// <summary>
        /// The rank is checked before the suit, so if both are out of range the exception names
        /// TrumpPoint.
        /// </summary>
        public Field(ApparentShape trumpShape, ApparentPoint trumpPoint)
        {
            ValidateTrumpPoint(trumpPoint);
            this.TrumpPoint = trumpPoint;
            ValidateTrumpShape(trumpShape);
            this.TrumpShape = trumpShape;
        }

        /// <summary>
        /// JOKER (no trump suit) to DIAMOND are accepted.
        /// </summary>
        private static void ValidateTrumpShape(ApparentShape value)
        {
            if (value < ApparentShape.JOKER || value > ApparentShape.DIAMOND) throw new ArgumentOutOfRangeException("TrumpShape", value, "[0, 4] expected");
        }

        private static void ValidateTrumpPoint(ApparentPoint value)
        {
            // Only ace to king are accepted; a joker rank can't be the level.
            if (value < ApparentPoint.ACE || value > ApparentPoint.K) throw new ArgumentOutOfRangeException("TrumpPoint", value, "[1, 13] expected");
        }

        public override string ToString()
        {
            return string.Format("{0}.{1}", TrumpShape, TrumpPoint);
        }
    }
}
