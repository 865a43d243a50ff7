/*
 * Pattern is one playable unit of a single effective Shape: a lone card, a pair, or a tractor of
 * pairs with consecutive points. The constructor sorts the cards with Card's order, so the highest
 * Point comes first and becomes StartPoint. It then checks that all cards share one Shape and that
 * points fall by one every two cards. Patterns builds its groupings from these and orders them
 * with the two comparers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Rules2.Exception;
using System.Collections.ObjectModel;
using Rules2.Enums;

namespace Rules2.Item
{
    public struct Pattern
    {
        public readonly Shape Shape;
        public readonly int StartPoint;
        public readonly int PairCount;
        /// <summary>
        /// Kept sorted by Card.CompareTo; StartPoint and the point checks rely on that order.
        /// </summary>
        private readonly Card[] CardArray;

        /// <summary>
        /// Returns a read-only wrapper over the internal array, not a copy.
        /// </summary>
        public ReadOnlyCollection<Card> Card
        {
            get
            {
                return Array.AsReadOnly(CardArray);
            }
        }

        public int CardCount
        {
            get
            {
                if (PairCount == 0) return 1;
                return PairCount * 2;
            }
        }

        public Pattern(Pattern p)
        {
            this.PairCount = p.PairCount;
            // Clone gives the copy its own array.
            this.CardArray = p.CardArray.Clone() as Card[];
            this.Shape = p.Shape;
            this.StartPoint = p.StartPoint;
        }

        public Pattern(ICollection<Card> card)
        {
            if (card == null || card.Count == 0) throw new ArgumentNullException("card list is null or empty");
            // Accepts 1 card (a single, PairCount 0) or any even count; null or empty input throws
            // ArgumentNullException, and 3 or 5 cards throw ArgumentException.
            if (card.Count == 1) this.PairCount = 0;
            else if (card.Count % 2 == 0)
                this.PairCount = card.Count / 2;
            else throw new ArgumentException(string.Format("{0} cards won't make a pattern", card.Count));

            this.CardArray = new Card[card.Count];
            int i = 0;
            foreach (Card c in card)
            {
                CardArray[i] = c;
                ++i;
            }
            Array.Sort(this.CardArray);

            //validate through sorted-Card
            Shape = Shape.NOT_SPECIFIED;
            // NOT_SPECIFIED means no card has been seen yet; the first card sets Shape and any
            // later card with a different Shape throws.
            for (i = 0; i < CardArray.Length; ++i)
            {
                if (Shape == Shape.NOT_SPECIFIED)
                {
                    Shape = CardArray[i].Shape;
                }
                else if (Shape != CardArray[i].Shape)
                {
                    throw new ImproperShapeException("cards in mixed shape won't make a pattern");
                }
            }
            this.StartPoint = CardArray[0].Point;

            // Example: points 9,9,8,8 give StartPoint 9, and i = 1 to 3 must hold 9, 8, 8. Only
            // Point is compared, so two cards with equal Point but different printed suits also
            // pass as a pair.
            for (i = 1; i < CardArray.Length; ++i)
            {
                //[2] == [0] - 1 
                //[3] == [1] - 1
                //[4] == [2] - 2
                //[n+1] == [n-1] -> [n+1] == [0] - [(n+1)/2]
                //[n] == [n-2] -> [n] == [0] - [n/2]
                if (CardArray[i].Point != StartPoint - i / 2)
                    throw new ImproperPointException("cards of following points won't make a " + (CardArray.Length > 2 ? "tractor" : "pair") + ": "
                        + string.Join(",", Array.ConvertAll(CardArray, x => x.Point.ToString())));
            }
        }

        /// <summary>
        /// Longest first: more pairs win, so singles (PairCount 0) sort last; ties go to the higher
        /// StartPoint.
        /// </summary>
        public static int CompareByLength(Pattern x, Pattern y)
        {
            if (x.PairCount != y.PairCount)
            {
                if (x.PairCount > y.PairCount) return -1;
                return 1;
            }
            if (x.StartPoint != y.StartPoint)
            {
                if (x.StartPoint > y.StartPoint) return -1;
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Highest StartPoint first; on a tie, a pair or tractor comes before a single.
        /// </summary>
        public static int CompareByHighCard(Pattern x, Pattern y)
        {
            if (x.StartPoint != y.StartPoint)
            {
                if (x.StartPoint > y.StartPoint) return -1;
                return 1;
            }
            if (x.PairCount != y.PairCount)
            {
                if (x.PairCount > y.PairCount) return -1;
                return 1;
            }
            return 0;
        }

        public override bool Equals(object obj)
        {
            //ensure arg is a pattern
            if (!(obj is Pattern)) return false;
            return (this == (Pattern)obj);
        }

        public override int GetHashCode()
        {
            return Shape.GetHashCode() ^ StartPoint.GetHashCode() ^ PairCount.GetHashCode()
                ^ ((System.Collections.IStructuralEquatable)CardArray).GetHashCode(EqualityComparer<Card>.Default);
        }

        public static bool operator ==(Pattern a, Pattern b)
        {
            if (a.Shape == b.Shape && a.StartPoint == b.StartPoint
                && a.PairCount == b.PairCount)
            {
                // Distinct arrays are compared card by card; the same array counts as equal at
                // once.
                if (a.CardArray != b.CardArray)
                {
                    if (a.CardArray.Length != a.CardArray.Length) return false;
                    // Equal PairCount already means equal lengths, so indexing b stays in range.
                    for (int i = 0; i < a.CardArray.Length; ++i)
                    {
                        if (a.CardArray[i] != b.CardArray[i]) return false;
                    }
                }
                return true;
            }
            return false;
        }

        public static bool operator !=(Pattern a, Pattern b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            StringBuilder str = new StringBuilder();
            str.Append(Shape.ToString().Substring(0, 1));
            str.Append("-");
            for (int i = 0; i < CardCount; ++i)
            {
                // The printed points are rebuilt from StartPoint instead of being read from the
                // cards.
                int point = StartPoint - i / 2;
                str.AppendFormat("{0}", point);
                // 14 and 15 are the level-card points from Card, so those get their printed suit
                // letter, as in T-14(H),14(H); jokers at 16 and 17 get none.
                if (point == (int)ApparentPoint.JOKER_BLACK || point == (int)ApparentPoint.JOKER_RED)
                {
                    str.AppendFormat("({0})", this.Card[i].ApparentShape.ToString().Substring(0, 1));
                }
                if (i + 1 < CardCount) str.Append(",");
            }
            return str.ToString();
        }
    }
}
