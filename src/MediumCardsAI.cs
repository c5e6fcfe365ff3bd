/*
 * Picks the computer hand's throws at medium level, removing the chosen cards from cardsInHand
 * before returning them. A lead tries only same-rank groups of three, two and one, never runs or
 * fours. An answer to a play of three, four or five cards is skipped at random half the time by
 * returning an empty list. ThrowThreeOfSpades flips coins to decide how many threes open the game.
 * indexOf, IndexOfCard and GetScaleFrom find hand positions by rank, and GetScaleFrom builds
 * five-card runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class MediumCardsAI : CardsAI {
	
	public MediumCardsAI() { }

    public override List<Card> GetNextMove(Card.CardNumber numberOnTop, int count)
    {
        // A lead passes rank -1 so that every rank qualifies, trying 3, then 2, then 1. The size-3
        // attempt meets the random skip below, so a triple leads only about half the time even
        // when one is held.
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

        List<Card> cardToThrow = new List<Card>();

        // Range(0, 2) yields 0 or 1. Each size gets its own roll, so a play of 3, 4 or 5 is
        // skipped with probability one half, and plays of 1 or 2 are never skipped.
        int pass = UnityEngine.Random.Range(0, 2);

        if (pass == 0 && count == 5)
        {
            return cardToThrow;
        }
        pass = UnityEngine.Random.Range(0, 2);
        if (pass == 0 && count == 4)
        {
            return cardToThrow;
        }
        pass = UnityEngine.Random.Range(0, 2);
        if (pass == 0 && count == 3)
        {
            return cardToThrow;
        }
        int intNumberOnTop = (int)numberOnTop;
        if (count == 0) intNumberOnTop = -1;
        // Scanning upward from just above the top picks the weakest rank that can answer. For
        // example, when answering a triple, the lowest higher rank held at least three times is
        // thrown.
        for (int i = intNumberOnTop + 1; i <= (int)Card.CardNumber.Red_Joker; i++)
        {
            Card.CardNumber number = (Card.CardNumber)i;
            List<int> index = this.indexOf(number);
            // Same-rank groups answer plays of 1 to 4 cards. A rank with extra copies gives up a
            // random subset of them.
            if (index.Count >= count && index.Count > 0 && count < 5)
            {
                for (int j = 0; j < count; j++)
                {
                    int rnd = UnityEngine.Random.Range(0, index.Count);
                    Card card = this.cardsInHand[index[rnd]];
                    index.RemoveAt(rnd);
                    cardToThrow.Add(card);
                }
                // Removal waits until all cards are picked, because index holds hand positions
                // that removal would shift.
                foreach (Card card in cardToThrow)
                {
                    this.cardsInHand.Remove(card);
                }
                return cardToThrow;
            }

            // A five-card play is answered only by a run, tried from each higher rank as its
            // start. The first run found is thrown.
            if (count == 5)
            {
                index = GetScaleFrom(number);
                if (index != null && index.Count == 5)
                {
                    for (int k = 0; k < index.Count; k++)
                    {
                        Card card = this.cardsInHand[index[k]];
                        cardToThrow.Add(card);
                    }
                    foreach (Card card in cardToThrow)
                    {
                        this.cardsInHand.Remove(card);
                    }
                    return cardToThrow;
                }
            }
        }
        return cardToThrow;
    }

    /// <summary>
    /// Opening play with the threes. With three or more, half the time it throws three including
    /// the spade. Otherwise it throws a pair with the spade half the time, or else the three of
    /// spades alone. A hand of four threes never throws all four.
    /// </summary>
    public override List<Card> ThrowThreeOfSpades()
    {

        List<Card> cardToThrow = new List<Card>();
        List<int> index = this.indexOf(Card.CardNumber.Three);
        // With three threes, all three go half the time. Otherwise the pair branch flips its own
        // coin, giving odds of 1/2 triple, 1/4 pair and 1/4 spade alone.
        if (index.Count >= 3)
        {
            int coin = UnityEngine.Random.Range(0, 2);
            if (coin > 0)
            {
                int rnd1 = 0;
                int rnd2 = 0;
                int rnd3 = 0;
                foreach (int i in index)
                {
                    if (this.cardsInHand[i].getSuit() == Card.CardSuit.Spade)
                    {
                        rnd1 = i;
                        // Breaking right after Remove is required, since continuing to enumerate a
                        // changed List throws InvalidOperationException.
                        index.Remove(rnd1);
                        break;
                    }
                }
                rnd2 = index[UnityEngine.Random.Range(0, index.Count)];
                index.Remove(rnd2);
                rnd3 = index[UnityEngine.Random.Range(0, index.Count)];
                index.Remove(rnd3);
                // Card references are taken before any removal, because removing shifts the
                // positions held in rnd1 to rnd3.
                Card c1 = this.cardsInHand[rnd1];
                Card c2 = this.cardsInHand[rnd2];
                Card c3 = this.cardsInHand[rnd3];
                cardToThrow.Add(c1);
                cardToThrow.Add(c2);
                cardToThrow.Add(c3);
                this.cardsInHand.Remove(c1);
                this.cardsInHand.Remove(c2);
                this.cardsInHand.Remove(c3);
                return cardToThrow;
            }
        }

        if (index.Count >= 2)
        {
            int coin = UnityEngine.Random.Range(0, 2);
            if (coin > 0)
            {
                int rnd1 = 0;
                int rnd2 = 0;
                foreach (int i in index)
                {
                    if (this.cardsInHand[i].getSuit() == Card.CardSuit.Spade)
                    {
                        rnd1 = i;
                        index.Remove(rnd1);
                        break;
                    }
                }
                rnd2 = index[UnityEngine.Random.Range(0, index.Count)];
                index.Remove(rnd2);
                Card c1 = this.cardsInHand[rnd1];
                Card c2 = this.cardsInHand[rnd2];
                cardToThrow.Add(c1);
                cardToThrow.Add(c2);
                this.cardsInHand.Remove(c1);
                this.cardsInHand.Remove(c2);
                return cardToThrow;
            }
        }

        if (index.Count >= 1)
        {
            // Find picks the spade three's position, and only that card is thrown.
            int rnd1 = index.Find(i => this.cardsInHand[i].getSuit() == Card.CardSuit.Spade);
            index.Remove(rnd1);
            Card c1 = this.cardsInHand[rnd1];
            cardToThrow.Add(c1);
            this.cardsInHand.Remove(c1);
            return cardToThrow;
        }
        return cardToThrow;
    }
    /// <summary>
    /// Returns every hand position holding the rank, in hand order. The list is empty when the hand
    /// has none.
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
    /// Returns the first hand position of the rank, or -1 when the hand has none.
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
    /// Returns five hand positions of consecutive ranks starting at number. It returns null on a
    /// missing rank or when a joker is reached.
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
            // Advances one rank modulo 15. On reaching Black_Joker after two cards, it continues
            // from Three instead.
            number = (Card.CardNumber)(((int)number + 1) % 15);
            if (number == Card.CardNumber.Black_Joker && list.Count == 2)
                number = Card.CardNumber.Three;
        }
        return list;
    }
}
