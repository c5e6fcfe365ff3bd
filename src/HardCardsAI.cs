/*
 * Chooses which cards a computer hand throws. The chosen cards are removed from cardsInHand before
 * the list is returned, and the list is empty when nothing fits. GetNextMove answers a play of a
 * given size with the weakest higher rank that can match it. When count is zero it leads instead,
 * trying a five-card run first and then same-rank groups of four down to one. Runs come from
 * GetScaleFrom, which chains IndexOfCard lookups, and same-rank groups come from indexOf.
 * ThrowThreeOfSpades opens the game with threes.
 */
using System.Collections.Generic;
using UnityEngine;

public class HardCardsAI : CardsAI {

	public HardCardsAI() {
	
    }

    /// <summary>
    /// numberOnTop and count describe the play to answer. The result holds exactly count cards or
    /// none, except on a lead, where it may hold one to five.
    /// </summary>
    public override List<Card> GetNextMove(Card.CardNumber numberOnTop, int count)
    {
        // A lead tries each size from 5 down to 1 against rank -1, so every rank qualifies, and
        // the first call that returns a full group wins. A failed attempt leaves the hand
        // unchanged, because cards leave it only on success.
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
        List<Card> cardToThrow = new List<Card>();
        int intNumberOnTop = (int)numberOnTop;
        if (count == 0)
            intNumberOnTop = -1;
        // Ranks are scanned upward from just above the top, so the weakest rank that can answer is
        // used. For example, when answering a pair, the first higher rank held at least twice is
        // thrown.
        for (int i = intNumberOnTop + 1; i <= (int)Card.CardNumber.Red_Joker; i++)
        {
            Card.CardNumber number = (Card.CardNumber)i;
            List<int> index = this.indexOf(number);

            // Same-rank groups serve counts 1 to 4 only, so a five-card play must be a run. A rank
            // with more copies than needed gives up a random subset.
            if (index.Count >= count && index.Count > 0 && count < 5)
            {
                for (int j = 0; j < count; j++)
                {
                    int rnd = UnityEngine.Random.Range(0, index.Count);
                    Card card = this.cardsInHand[index[rnd]];
                    index.RemoveAt(rnd);
                    cardToThrow.Add(card);
                }
                // Cards are removed only after all are collected, because index holds positions in
                // cardsInHand that an earlier removal would shift.
                foreach (Card card in cardToThrow)
                {
                    this.cardsInHand.Remove(card);
                }
                return cardToThrow;
            }

            // Each rank in turn is tried as the start of a run. The first run found is thrown,
            // with its cards in the order GetScaleFrom collected them.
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
    /// Opening play with the threes. Three or four threes are always thrown, a pair half the time,
    /// and otherwise the three of spades alone. The list is empty when the hand holds no three.
    /// </summary>
    public override List<Card> ThrowThreeOfSpades() {
        List<Card> cardToThrow = new List<Card>();
        List<int> index = this.indexOf(Card.CardNumber.Three);
        // With four or more threes, the spade three is taken first and three more are drawn at
        // random from the rest.
        if (index.Count >= 4) {
          
            int rnd1 = 0;
            int rnd2 = 0;
            int rnd3 = 0;
            int rnd4 = 0;
            foreach (int i in index) {
                if (this.cardsInHand[i].getSuit() == Card.CardSuit.Spade) {
                    rnd1 = i;
                    // The break is required, because continuing to enumerate index after Remove
                    // would throw InvalidOperationException.
                    index.Remove(rnd1);
                    break;
                }
            }
            // Remove takes a value, not a position. Each entry is a distinct hand position, so
            // only the drawn entry leaves index.
            rnd2 = index[UnityEngine.Random.Range(0, index.Count)];
            index.Remove(rnd2);
            rnd3 = index[UnityEngine.Random.Range(0, index.Count)];
            index.Remove(rnd3);
            rnd4 = index[UnityEngine.Random.Range(0, index.Count)];
            index.Remove(rnd4);
            // Card references are read before any removal, since removing shifts the indices held
            // in rnd1 to rnd4.
            Card c1 = this.cardsInHand[rnd1];
            Card c2 = this.cardsInHand[rnd2];
            Card c3 = this.cardsInHand[rnd3];
            Card c4 = this.cardsInHand[rnd4];
            cardToThrow.Add(c1);
            cardToThrow.Add(c2);
            cardToThrow.Add(c3);
            cardToThrow.Add(c4);
            this.cardsInHand.Remove(c1);
            this.cardsInHand.Remove(c2);
            this.cardsInHand.Remove(c3);
            this.cardsInHand.Remove(c4);

            return cardToThrow;
        }

        if (index.Count >= 3) {
            int rnd1 = 0;
            int rnd2 = 0;
            int rnd3 = 0;
            foreach (int i in index) {
                if (this.cardsInHand[i].getSuit() == Card.CardSuit.Spade) {
                    rnd1 = i;
                    index.Remove(rnd1);
                    break;
                }
            }
            rnd2 = index[UnityEngine.Random.Range(0, index.Count)];
            index.Remove(rnd2);
            rnd3 = index[UnityEngine.Random.Range(0, index.Count)];
            index.Remove(rnd3);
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

        if (index.Count >= 2) {
            // Range with int bounds excludes the upper one, so coin is 0 or 1, each half the time.
            // On 0, control falls through to the single-spade throw.
            int coin = UnityEngine.Random.Range(0, 2);
            if (coin > 0) {
                int rnd1 = 0;
                int rnd2 = 0;
                foreach (int i in index) {
                    if (this.cardsInHand[i].getSuit() == Card.CardSuit.Spade) {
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

        if (index.Count >= 1) {
            // Only the spade three is thrown here, even when the hand holds more threes.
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
    /// Returns the first hand position holding the rank, or -1 when the hand has none.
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
    /// Builds five hand positions for consecutive ranks starting at number, one card per rank. It
    /// returns null as soon as a rank is missing or a joker is reached.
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
            // The rank advances by one modulo 15. When that reaches Black_Joker after exactly two
            // cards, the run continues from Three, so a run starting two ranks below Black_Joker
            // wraps around.
            number = (Card.CardNumber)(((int)number + 1) % 15);
            if (number == Card.CardNumber.Black_Joker && list.Count == 2)
                number = Card.CardNumber.Three;
        }
        return list;
    }
}
