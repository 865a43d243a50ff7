/*
 * Cards is a hand split by effective Shape into five Patterns groups, indexed by Shape value with
 * TRUMP at 0. UnableToChoose takes a lead given as Patterns and, when the hand can match the
 * lead's card count in that shape, returns the cards ruled out. Those are all cards of other
 * shapes plus the ones the led shape's Patterns excludes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rules2.Enums;
using System.Linq;

namespace Rules2.Set
{
    public class Cards
    {
        public readonly Patterns[] Shape;

        public int CardCount
        {
            get
            {
                int count = 0;
                for (int i = 0; i < Shape.Length; ++i)
                {
                    count += Shape[i].CardCount;
                }
                return count;
            }
        }

        public Cards(ICollection<Item.Card> cs)
        {
            // Every slot is filled, so a null or empty collection still gives five empty groups.
            Shape = new Patterns[5];

            var shapeCards = new List<Item.Card>(cs != null ? cs.Count : 0);
            for (Enums.Shape s = Enums.Shape.TRUMP; s <= Enums.Shape.DIAMOND; ++s)
            {
                shapeCards.Clear();
                if (cs != null)
                {
                    foreach (Item.Card ic in cs)
                    {
                        if (ic.Shape == s)
                        {
                            shapeCards.Add(ic);
                        }
                    }
                }
                // Patterns(ICollection) throws on an empty list, so an empty shape uses the
                // shape-only constructor. shapeCards is reused, and the Clear above keeps the
                // shapes apart.
                Shape[(int)s] = shapeCards.Count > 0 ? new Patterns(shapeCards) : new Patterns(s);
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Patterns p in Shape)
            {
                sb.Append(p);
            }
            return sb.ToString();
        }

        public Item.Card[] UnableToChoose(Patterns firstPts)
        {
            if (firstPts == null) throw new ArgumentNullException("first dealer's patterns are null");
            Patterns my = Shape[(int)(firstPts.Shape)];
            // With too few cards in the led shape nothing is returned, and the Patterns call
            // below, which throws in that case, is skipped.
            if (my.CardCount < firstPts.CardCount) return new Item.Card[0];
            var list = new List<Item.Card>(my.CardCount);
            // Every other shape's cards are ruled out in full.
            for (int i = 0; i < Shape.Length; ++i)
            {
                if (firstPts.Shape != (Enums.Shape)i)
                {
                    list.AddRange(Shape[i].Card);
                }
            }
            list.AddRange(my.UnableToChoose(firstPts));
            list.Sort();
            return list.ToArray();
        }
    }
}
