using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AI for medium difficulty. Every card it returns has been removed from cardsInHand. It never
/// leads a four or a run, and it often passes.
/// </summary>
public class MediumCardsAI : CardsAI {
	
	public MediumCardsAI() { }

    public override List<Card> GetNextMove(Card.CardNumber numberOnTop, int count)
    {
        // A free lead tries three of a kind, then a pair, then a single, starting below the lowest
        // rank.
        if (count == 0)
        {
            Card.CardNumber num = (Card.CardNumber)(-1);
            List<Card> list = GetNextMove(num, 3);
            if (list.Count == 3)
                return list;

            list = GetNextMove(num, 2);
            if (list.Count == 2)
                return list;

            list = GetNextMove(num, 1);
            return list;
        }

        List<Card> list2 = new List<Card>();

        // Separate coin flips decide passing: half the time on a run to beat, and likewise on a
        // four or a three. Random.Range(0, 2) returns 0 or 1, and an empty list means pass.
        int pass = UnityEngine.Random.Range(0, 2);

        if (pass == 0 && count == 5)
        {
            return list2;
        }
        pass = UnityEngine.Random.Range(0, 2);
        if (pass == 0 && count == 4)
        {
            return list2;
        }
        pass = UnityEngine.Random.Range(0, 2);
        if (pass == 0 && count == 3)
        {
            return list2;
        }
        int intNumberOnTop = (int)numberOnTop;
        if (count == 0) intNumberOnTop = -1;
        // The cheapest beating rank comes first, from just above the top card.
        for (int i = intNumberOnTop + 1; i <= 14; i++)
        {
            Card.CardNumber number = (Card.CardNumber)i;
            List<int> list3 = this.indexOf(number);
            if (list3.Count >= count && list3.Count > 0 && count < 5)
            {
                for (int j = 0; j < count; j++)
                {
                    int index = UnityEngine.Random.Range(0, list3.Count);
                    Card card = this.cardsInHand[list3[index]];
                    list3.RemoveAt(index);
                    list2.Add(card);
                }
                // Removal waits until all cards are picked, because list3 holds hand positions
                // that removal would shift.
                foreach (Card card in list2)
                {
                    this.cardsInHand.Remove(card);
                }
                return list2;
            }

            if (count == 5)
            {
                list3 = GetScaleFrom(number);
                if (list3 != null && list3.Count == 5)
                {
                    for (int k = 0; k < list3.Count; k++)
                    {
                        Card card2 = this.cardsInHand[list3[k]];
                        list2.Add(card2);
                    }
                    foreach (Card card3 in list2)
                    {
                        this.cardsInHand.Remove(card3);
                    }
                    return list2;
                }
            }
        }
        return list2;
    }

    /// <summary>
    /// Opening play with the threes. With three or more, half the time it throws three including
    /// the spade. Otherwise it throws a pair with the spade half the time, or else the three of
    /// spades alone. A hand of four threes never throws all four.
    /// </summary>
    public override List<Card> ThrowThreeOfSpades()
    {

        List<Card> list = new List<Card>();
        List<int> list2 = this.indexOf(Card.CardNumber.Three);
        if (list2.Count >= 3)
        {
            int num5 = UnityEngine.Random.Range(0, 2);
            if (num5 > 0)
            {
                int num6 = 0;
                int num7 = 0;
                int num8 = 0;
                // The break must follow Remove, because continuing a foreach after changing the
                // list throws.
                foreach (int current2 in list2)
                {
                    if (this.cardsInHand[current2].getSuit() == Card.CardSuit.Spade)
                    {
                        num6 = current2;
                        list2.Remove(num6);
                        break;
                    }
                }
                num7 = list2[UnityEngine.Random.Range(0, list2.Count)];
                list2.Remove(num7);
                num8 = list2[UnityEngine.Random.Range(0, list2.Count)];
                list2.Remove(num8);
                // Cards are read before removal so the stored indices stay valid.
                Card item5 = this.cardsInHand[num6];
                Card item6 = this.cardsInHand[num7];
                Card item7 = this.cardsInHand[num8];
                list.Add(item5);
                list.Add(item6);
                list.Add(item7);
                this.cardsInHand.Remove(item5);
                this.cardsInHand.Remove(item6);
                this.cardsInHand.Remove(item7);
                return list;
            }
        }

        if (list2.Count >= 2)
        {
            int num9 = UnityEngine.Random.Range(0, 2);
            if (num9 > 0)
            {
                int num10 = 0;
                int num11 = 0;
                foreach (int current3 in list2)
                {
                    if (this.cardsInHand[current3].getSuit() == Card.CardSuit.Spade)
                    {
                        num10 = current3;
                        list2.Remove(num10);
                        break;
                    }
                }
                num11 = list2[UnityEngine.Random.Range(0, list2.Count)];
                list2.Remove(num11);
                Card item8 = this.cardsInHand[num10];
                Card item9 = this.cardsInHand[num11];
                list.Add(item8);
                list.Add(item9);
                this.cardsInHand.Remove(item8);
                this.cardsInHand.Remove(item9);
                return list;
            }
        }

        if (list2.Count >= 1)
        {
            int num12 = list2.Find(i => this.cardsInHand[i].getSuit() == Card.CardSuit.Spade);
            list2.Remove(num12);
            Card item10 = this.cardsInHand[num12];
            list.Add(item10);
            this.cardsInHand.Remove(item10);
            return list;
        }
        return list;
    }
    private List<int> indexOf(Card.CardNumber number)
    {
        List<int> list = new List<int>();
        for (int i = 0; i < this.cardsInHand.Count; i++)
        {
            if (this.cardsInHand[i].getNumber() == number)
            {
                list.Add(i);
            }
        }
        return list;
    }

    private int IndexOfCard(Card.CardNumber num)
    {
        for (int i = 0; i < this.cardsInHand.Count; i++)
        {
            if (this.cardsInHand[i].getNumber() == num)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// This is the same run search as the hard AI. It returns null on a joker or a missing rank,
    /// wraps modulo 15, and after two cards skips Black_Joker for Three.
    /// </summary>
    private List<int> GetScaleFrom(Card.CardNumber number)
    {
        List<int> list = new List<int>();
        while (list.Count < 5)
        {
            if (number == Card.CardNumber.Black_Joker || number == Card.CardNumber.Red_Joker)
                return null;
            int num = this.IndexOfCard(number);
            if (num >= 0)
                list.Add(num);
            else
                return null;
            number = (Card.CardNumber)(((int)number + 1) % 15);
            if (number == Card.CardNumber.Black_Joker && list.Count == 2)
                number = Card.CardNumber.Three;
        }
        return list;
    }
}
