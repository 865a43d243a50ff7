/*
 * Patterns holds the cards of one effective Shape as a list of Pattern values: singles, pairs and
 * tractors. Building from cards first pairs up equal neighbours, then chains pairs with
 * consecutive points into tractors. Shrink removes cards from one pattern and re-parses the rest.
 * Surpass and UnableToChoose both work on copies, again and again taking the longest pattern and
 * shrinking it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rules2.Enums;
using System.Linq;
using System.Collections.ObjectModel;
using Rules2.Exception;

namespace Rules2.Set
{
    public class Patterns
    {
        public readonly Shape Shape;
        /// <summary>
        /// Kept in no particular order; the ListBy properties sort copies.
        /// </summary>
        private List<Item.Pattern> Pattern;
        public Item.Card[] Card
        {
            get
            {
                // Flattened and re-sorted, so the whole group comes out highest Point first.
                List<Item.Card> list = new List<Item.Card>();
                foreach (Item.Pattern p in Pattern)
                {
                    list.AddRange(p.Card);
                }
                list.Sort();
                return list.ToArray();
            }
        }
        public int CardCount
        {
            get
            {
                int c = 0;
                foreach (Item.Pattern p in Pattern)
                {
                    c += p.CardCount;
                }
                return c;
            }
        }

        public Patterns(Shape shp)
        {
            Shape = shp;
            Pattern = new List<Item.Pattern>();
        }

        /// <summary>
        /// Makes a new list of cloned patterns, so Shrink on the copy leaves this instance
        /// unchanged.
        /// </summary>
        public Patterns(Patterns s)
        {
            Shape = s.Shape;
            Pattern = new List<Item.Pattern>(s.Pattern.Count);
            foreach (var x in s.Pattern)
            {
                Pattern.Add(new Item.Pattern(x));
            }
        }

        public Patterns(ICollection<Item.Card> cs)
        {
            // Null or empty input throws; an empty group needs the Shape-only constructor.
            if (cs == null || cs.Count == 0) throw new ArgumentNullException("card list is null or empty");
            //by same shape
            Shape = cs.First().Shape;
            foreach (var t in cs)
            {
                if (t.Shape != this.Shape) throw new ImproperShapeException("cards in mixed shape won't make a pattern");
            }
            var pairList = CardsToPairsOrSingles(cs);

            Pattern = CombinePairsOrSingles(pairList);
        }

        /// <summary>
        /// Example: pairs 10, 9, 7 and a single 9 sort as 10p, 9p, 9s, 7p. The first round chains
        /// 10p and 9p into a tractor and skips 9s. Then 9s and 7p each stand alone.
        /// </summary>
        private static List<Item.Pattern> CombinePairsOrSingles(ICollection<Item.Pattern> patts)
        {
            var qp = new List<Item.Pattern>(patts);
            qp.Sort((x, y) => Item.Pattern.CompareByHighCard(x, y));

            var combCards = new List<Item.Card>(qp.Count * 2);
            var combIndices = new List<int>(qp.Count);
            int curidx = 0;
            var ret = new List<Item.Pattern>(qp.Count);
            while (qp.Count > 0)
            {
                combIndices.Clear();
                for (int i = 0; i < qp.Count; ++i)
                {
                    // A single at the head of the list is taken alone.
                    if (i == 0)
                    {
                        combIndices.Add(i);
                        curidx = i;
                        if (qp[curidx].CardCount == 1) break;
                    }
                    else if (qp[curidx].CardCount == 2)//last selected is pair
                    {
                        if (qp[i].CardCount == 2)
                        {
                            // Only a pair exactly one point below the last chained pair joins; the
                            // high-card sort puts candidates in descending order.
                            if (qp[i].StartPoint == qp[curidx].StartPoint - 1)
                            {
                                combIndices.Add(i);
                                curidx = i;
                            }
                        }
                    }
                }
                combCards.Clear();
                foreach (int ci in combIndices)
                {
                    combCards.AddRange(qp[ci].Card);
                }
                ret.Add(new Item.Pattern(combCards));
                // Removing from the highest index down keeps the lower indices valid.
                for (int i = combIndices.Count - 1; i >= 0; --i)
                {
                    qp.RemoveAt(combIndices[i]);
                }
            }
            return ret;
        }

        /// <summary>
        /// Sorting puts equal cards side by side. Each equal neighbour pair becomes a pair and any
        /// other card a single, so three equal cards give one pair and one single.
        /// </summary>
        private static List<Item.Pattern> CardsToPairsOrSingles(ICollection<Item.Card> cs)
        {
            var pairList = new List<Item.Pattern>(cs.Count);

            var sortedCard = cs.ToArray();
            Array.Sort(sortedCard);
            List<Item.Card> pair = new List<Item.Card>(2);
            for (int i = 0; i < sortedCard.Length;)
            {
                pair.Clear();
                pair.Add(sortedCard[i]);
                if (i + 1 < sortedCard.Length && sortedCard[i] == sortedCard[i + 1])
                {
                    pair.Add(sortedCard[i + 1]);
                }
                pairList.Add(new Item.Pattern(pair));
                i += pair.Count;
            }
            return pairList;
        }

        /// <summary>
        /// Returns sorted copies; the internal list keeps its order.
        /// </summary>
        public ReadOnlyCollection<Item.Pattern> ListByLength
        {
            get
            {
                var clone = Pattern.ToArray();
                Array.Sort(clone, (x, y) => { return Item.Pattern.CompareByLength(x, y); });
                return Array.AsReadOnly(clone);
            }
        }

        public ReadOnlyCollection<Item.Pattern> ListByHighCard
        {
            get
            {
                var clone = Pattern.ToArray();
                Array.Sort(clone, (x, y) => { return Item.Pattern.CompareByHighCard(x, y); });
                return Array.AsReadOnly(clone);
            }
        }

        /// <summary>
        /// Removes the n highest cards of the matching pattern and re-parses the rest, which may
        /// split it: shrinking tractor 10,10,9,9 by 1 leaves single 10 and pair 9.
        /// </summary>
        public void Shrink(Item.Pattern patt, int n)
        {
            int index = Pattern.FindIndex(x => x == patt);
            if (index == -1) throw new InvalidOperationException("pattern not found");
            var ptt = Pattern[index];
            if (n > ptt.CardCount)
                throw new ArgumentOutOfRangeException(string.Format("unable to shrink {0} cards from a pattern of {1} cards", n, ptt.CardCount));
            Pattern.RemoveAt(index);
            var stripped = ptt.Card.Skip(n).Take(ptt.CardCount - n).ToArray();
            // An empty remainder means the pattern is gone; Patterns(ICollection) would throw on
            // an empty array.
            if (stripped.Length == 0) return;
            var newp = new Patterns(stripped);
            Pattern.AddRange(newp.Pattern);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Item.Pattern c in this.ListByLength)
            {
                sb.AppendFormat("{0}; ", c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Compares card counts only, not points. Each of the other side's patterns, longest first,
        /// must fit within this copy's current longest pattern, which is then shrunk by that many
        /// cards.
        /// </summary>
        public bool Surpass(Patterns patts)
        {
            var my = new Patterns(this);
            foreach (Item.Pattern p in patts.ListByLength)
            {
                Item.Pattern selected;
                try
                {
                    // First throws InvalidOperationException once the copy is empty, which means
                    // the other side still has patterns left to place.
                    selected = my.ListByLength.First();
                }
                catch (InvalidOperationException) { return false; }
                if (selected.CardCount >= p.CardCount)
                {
                    my.Shrink(selected, p.CardCount);
                    continue;
                }
                else return false;


            }
            return true;
        }

        /// <summary>
        /// given by first dealer's pattern, return the cards which all shapes cannot choose
        /// </summary>
        /// <param name="firstPts"></param>
        /// <returns></returns>
        public Item.Card[] UnableToChoose(Patterns firstPts)
        {
            if (firstPts == null) throw new ArgumentNullException("first dealer's patterns are null");
            // Cards.UnableToChoose avoids this call when the holding is shorter.
            if (this.CardCount < firstPts.CardCount) throw new InvalidOperationException("my card count of current shape is less than first dealer");
            if (this.Shape != firstPts.Shape) throw new ImproperShapeException("shape is not same to first dealer");
            if (this.CardCount == firstPts.CardCount) return new Item.Card[0];

            var ptns = new Patterns(this);
            var fdPtns = new Patterns(firstPts);
            int? minShrink = null;
            // Matches longest against longest, shrinks both by the smaller size and keeps the
            // smallest size seen. This holding started larger and both drop by the same amount, so
            // ptns never runs empty here.
            while (fdPtns.CardCount > 0)
            {
                var fdSel = fdPtns.ListByLength.First();
                var ptnSel = ptns.ListByLength.First();

                int shrinkCount = Math.Min(fdSel.CardCount, ptnSel.CardCount);
                if (minShrink == null || shrinkCount < minShrink) minShrink = shrinkCount;

                ptns.Shrink(ptnSel, shrinkCount);
                fdPtns.Shrink(fdSel, shrinkCount);
            }
            // Example: the lead is one pair, and the holding is a 4-card tractor, a pair and a
            // single. The tractor is shrunk by 2, minShrink is 2, and only the single is returned.
            // Against a pair lead with only singles held, minShrink is 1 and nothing is returned.
            var list = new List<Item.Card>(this.CardCount);
            // Reads the original patterns, not the shrunk copy.
            foreach (var l in this.Pattern)
            {
                if (l.CardCount < minShrink.Value) list.AddRange(l.Card);
            }
            list.Sort();
            return list.ToArray();
        }
    }
}
