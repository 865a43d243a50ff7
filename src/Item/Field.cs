using System;
using Rules2.Enums;

namespace Rules2.Item
{
    /// <summary>
    /// The trump suit and level used to rank cards.
    /// </summary>
    public struct Field
    {
        /// <summary>
        /// JOKER here means no trump suit, so only jokers and level cards are trump.
        /// </summary>
        public readonly ApparentShape TrumpShape;
        public readonly ApparentPoint TrumpPoint;
        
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
            if ((int)value < 0 || (int)value > 4) throw new ArgumentOutOfRangeException("TrumpShape", value, "[0, 4] expected");
        }

        /// <summary>
        /// Jokers cannot be the level. Only ACE to K are accepted.
        /// </summary>
        private static void ValidateTrumpPoint(ApparentPoint value)
        {
            if ((int)value < 1 || (int)value > 13) throw new ArgumentOutOfRangeException("TrumpPoint", value, "[1, 13] expected");
        }

        public override string ToString()
        {
            return string.Format("{0}.{1}", TrumpShape, TrumpPoint);
        }
    }
}
