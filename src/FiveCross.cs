/*
 * Builds candidate sets of a given number of cards from a Cards hand, drawing on off-trump suits
 * first and taking their lowest cards. Return ranks the four suits by how many cards each holds,
 * then tries each suit in turn as the start of a round-robin walk. Each walk takes the lowest
 * cards of each suit until the count is met, and tops up with the lowest trumps if needed. A
 * ReturnSolution is kept only if no equal one was already produced, so at most four come back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rules2
{
    public static class FiveCross
    {
        /// <summary>
        /// Holds one candidate set of cards; equality ignores the order of the cards.
        /// </summary>
        public class ReturnSolution : IEquatable<ReturnSolution>
        {
            public List<Item.Card> CardList;

            public ReturnSolution()
            {
                CardList = new List<Item.Card>();
            }

            public override string ToString()
            {
                string s = "";
                for (int i = 0; i < this.CardList.Count; ++i)
                {
                    s += string.Format("{0}.{1}"
                        , CardList[i].ApparentShape
                        , (int)CardList[i].ApparentPoint);
                    s += " ";
                }
                return s;
            }

            public static bool operator ==(ReturnSolution a, ReturnSolution b)
            {
                return a.Equals(b);
            }

            public static bool operator !=(ReturnSolution a, ReturnSolution b)
            {
                return !(a == b);
            }

            /// <summary>
            /// Sorts both lists in place before the element-wise check, so comparing two solutions
            /// reorders their CardList.
            /// </summary>
            public bool Equals(ReturnSolution other)
            {
                if (CardList.Count != other.CardList.Count) return false;
                CardList.Sort();
                other.CardList.Sort();
                for (int i = 0; i < CardList.Count; ++i)
                {
                    if (CardList[i] != other.CardList[i]) return false;
                }
                return true;
            }

            public int GetHashCode(ReturnSolution obj)
            {
                return obj.GetHashCode();
            }
        }

        private struct ShapeNCount
        {
            public Rules2.Enums.Shape Shape;
            public int Count;
        }

        /// <summary>
        /// Throws when count is not positive or the hand has fewer than count cards; the second
        /// check keeps the trump top-up below within the trump array.
        /// </summary>
        public static List<ReturnSolution> Return(Set.Cards cards, int count)
        {
            if (count <= 0) throw new ArgumentException("improper count");
            if (cards.CardCount < count) throw new ArgumentException("card is not enough");
            // Index 0 holds trumps and 1 to 4 the suits, as in Cards.Shape; each array comes from
            // Patterns.Card, which sorts the highest Point first.
            var cardsByShape = new Item.Card[cards.Shape.Length][];
            for (int i = 0; i < cardsByShape.Length; ++i)
            {
                cardsByShape[i] = cards.Shape[i].Card;
            }
            var suitCounts = new ShapeNCount[4];
            for (int i = 0; i < suitCounts.Length; ++i)
            {
                suitCounts[i].Shape = (Enums.Shape)(i + 1);
                suitCounts[i].Count = cardsByShape[i + 1].Length;
            }
            // Most cards first; on a tie the higher Shape value goes first, so DIAMOND comes
            // before SPADE.
            Array.Sort(suitCounts, (x, y) =>
            {
                if (x.Count != y.Count) return -x.Count.CompareTo(y.Count);
                return -(x.Shape.CompareTo(y.Shape));
            });

            var list = new List<ReturnSolution>(suitCounts.Length);
            // Example with count 4 and suits SPADE 3, DIAMOND 2, HEART 1, CLUB 0. Start 0 takes 3
            // spades and 1 diamond. Start 1 takes 2 diamonds, 1 heart and 1 spade. Start 2 takes 1
            // heart and 3 spades. Start 3 gives the same cards as start 0 and is dropped.
            for (int base_sht = 0; base_sht < suitCounts.Length; ++base_sht)
            {
                var sln = new ReturnSolution();
                int c = count;
                for (int sht_off = 0; sht_off < suitCounts.Length; ++sht_off)
                {
                    if (c == 0) break;
                    int sht_idx = (base_sht + sht_off) % suitCounts.Length;
                    int cur_cnt = Math.Min(suitCounts[sht_idx].Count, c);
                    int si = (int)suitCounts[sht_idx].Shape;
                    // Skipping all but the last cur_cnt cards picks the lowest points of that
                    // suit.
                    var t = cardsByShape[si].Skip(cardsByShape[si].Length - cur_cnt);
                    sln.CardList.AddRange(t);
                    c -= cur_cnt;
                }
                // Reached only once every suit is used up, so the lowest c trumps fill the rest.
                if (c > 0)
                {
                    var t = cardsByShape[0].Skip(cardsByShape[0].Length - c);
                    sln.CardList.AddRange(t);
                }

                bool exist = false;
                for (int i = 0; i < list.Count; ++i)
                {
                    if (list[i] == sln) { exist = true; break; }
                }
                if (!exist)
                {
                    list.Add(sln);
                }
            }
            return list;
        }
    }
}
