using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AI for the hard difficulty. Every card it returns has already been removed from cardsInHand.
/// </summary>
public class HardCardsAI : CardsAI {

	public HardCardsAI() {
	
    }

    /// <summary>
    /// count is the size of the play to beat, and 0 means a free lead. An empty list means pass.
    /// </summary>
    public override List<Card> GetNextMove(Card.CardNumber numberOnTop, int count)
    {
        // On a free lead the largest play wins: a five-card run first, then four, three or two of
        // a kind, then a single. Rank -1 lets the search start at the lowest rank.
        if (count == 0)
        {
            Card.CardNumber num = (Card.CardNumber)(-1);
            List<Card> list = GetNextMove(num, 5);
            if (list.Count == 5)
                return list;

            list = GetNextMove(num, 4);
            if (list.Count == 4)
                return list;

            list = GetNextMove(num, 3);
            if (list.Count == 3)
                return list;

            list = GetNextMove(num, 2);
            if (list.Count == 2)
                return list;

            list = GetNextMove(num, 1);
            return list;
        }
        List<Card> list2 = new List<Card>();
        int intNumberOnTop = (int)numberOnTop;
        if (count == 0)
            intNumberOnTop = -1;
        // Ranks are tried upward from just above the top card, so the cheapest beating play is
        // chosen. Example: top rank 4 with count 2 searches ranks 5 through 14.
        for (int i = intNumberOnTop + 1; i <= 14; i++)
        {
            Card.CardNumber number = (Card.CardNumber)i;
            List<int> list3 = this.indexOf(number);

            // This branch handles groups only; five-card plays go to the run search below. count >
            // 0 rules out matching an empty group.
            if (list3.Count >= count && list3.Count > 0 && count < 5)
            {
                for (int j = 0; j < count; j++)
                {
                    // The cards of the rank are drawn at random, and removing the drawn index
                    // keeps a card from being picked twice.
                    int index = UnityEngine.Random.Range(0, list3.Count);
                    Card card = this.cardsInHand[list3[index]];
                    list3.RemoveAt(index);
                    list2.Add(card);
                }
                // Cards are removed only after all are collected, because list3 holds positions in
                // cardsInHand that an earlier removal would shift.
                foreach (Card card in list2)
                {
                    this.cardsInHand.Remove(card);
                }
                return list2;
            }

            if (count == 5)
            {
                // The run must start at this rank. Null means it cannot reach five cards.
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
    /// Opening play with the threes. Three or four threes are always thrown, a pair half the time,
    /// and otherwise the three of spades alone. The list is empty when the hand holds no three.
    /// </summary>
    public override List<Card> ThrowThreeOfSpades() {
        List<Card> list = new List<Card>();
        List<int> list2 = this.indexOf(Card.CardNumber.Three);
        if (list2.Count >= 4) {
          
            int num = 0;
            int num2 = 0;
            int num3 = 0;
            int num4 = 0;
            // The break right after Remove is needed, because continuing a foreach over a list
            // changed inside it throws.
            foreach (int current in list2) {
                if (this.cardsInHand[current].getSuit() == Card.CardSuit.Spade) {
                    num = current;
                    list2.Remove(num);
                    break;
                }
            }
            num2 = list2[UnityEngine.Random.Range(0, list2.Count)];
            list2.Remove(num2);
            num3 = list2[UnityEngine.Random.Range(0, list2.Count)];
            list2.Remove(num3);
            num4 = list2[UnityEngine.Random.Range(0, list2.Count)];
            list2.Remove(num4);
            // Card references are read before any removal, since removing shifts the indices held
            // in num to num4.
            Card item = this.cardsInHand[num];
            Card item2 = this.cardsInHand[num2];
            Card item3 = this.cardsInHand[num3];
            Card item4 = this.cardsInHand[num4];
            list.Add(item);
            list.Add(item2);
            list.Add(item3);
            list.Add(item4);
            this.cardsInHand.Remove(item);
            this.cardsInHand.Remove(item2);
            this.cardsInHand.Remove(item3);
            this.cardsInHand.Remove(item4);

            return list;
        }

        if (list2.Count >= 3) {
            int num6 = 0;
            int num7 = 0;
            int num8 = 0;
            foreach (int current2 in list2) {
                if (this.cardsInHand[current2].getSuit() == Card.CardSuit.Spade) {
                    num6 = current2;
                    list2.Remove(num6);
                    break;
                }
            }
            num7 = list2[UnityEngine.Random.Range(0, list2.Count)];
            list2.Remove(num7);
            num8 = list2[UnityEngine.Random.Range(0, list2.Count)];
            list2.Remove(num8);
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

        if (list2.Count >= 2) {
            // Random.Range with int bounds excludes the maximum, so this is a coin flip of 0 or 1.
            int num9 = UnityEngine.Random.Range(0, 2);
            if (num9 > 0) {
                int num10 = 0;
                int num11 = 0;
                foreach (int current3 in list2) {
                    if (this.cardsInHand[current3].getSuit() == Card.CardSuit.Spade) {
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

        if (list2.Count >= 1) {
            int num12 = list2.Find(i => this.cardsInHand[i].getSuit() == Card.CardSuit.Spade);
            list2.Remove(num12);
            Card item10 = this.cardsInHand[num12];
            list.Add(item10);
            this.cardsInHand.Remove(item10);
            return list;
        }

        return list;
    }

    /// <summary>
    /// Returns the positions in cardsInHand of every card of this rank, in hand order. It is empty
    /// when there is none.
    /// </summary>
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

    /// <summary>
    /// Returns the position of the first card of this rank, or -1.
    /// </summary>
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
    /// Collects one card per consecutive rank, starting at number. A joker or any missing rank ends
    /// the search with null. Rank values wrap modulo 15, and a run holding exactly two cards when
    /// it reaches Black_Joker continues at Three.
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
