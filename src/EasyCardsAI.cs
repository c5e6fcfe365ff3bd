/*
 * Gives a simple computer opponent that picks cards from its hand at random within a chosen rank.
 * GetNextMove searches ranks from Red_Joker downward and plays the first rank it holds enough of.
 * ThrowThreeOfSpades plays one, two or three Threes, decided by coin flips. Both methods take the
 * played cards out of cardsInHand before returning them.
 */
using System.Collections.Generic;
using UnityEngine;

public class EasyCardsAI : CardsAI {

    public override List<Card> GetNextMove(Card.CardNumber numberOnTop, int count)
    {
        List<Card> cardToThrow = new List<Card>();

        // Requests for more than three cards always get an empty list.
        if (count > 3)
        {
            return cardToThrow;
        }
        

        int start = (int)numberOnTop;
        int end = (int)Card.CardNumber.Red_Joker;

        if(count == 0)
        {
            // With count 0 every rank from Red_Joker down to the lowest value 0 is searched.
            // Otherwise only ranks above numberOnTop are searched.
            start = -1;
        }

        for ( ; end > start; end--)
        {
            Card.CardNumber number = (Card.CardNumber)end;

            List<int> index = indexOf(number);

            if (index.Count >= count && index.Count>0)
            {
                if(count == 0)
                {
                    // An opening move with count 0 plays a single card.
                    count = 1;
                }

                for (int i = 0; i< count; i++)
                { 
                    // Picks matching cards at random and drops each used index, so no card is
                    // picked twice.
                    int rnd=Random.Range(0, index.Count);

                    Card c=cardsInHand[index[rnd]];
                    index.RemoveAt(rnd);

                    cardToThrow.Add(c);
                }

                foreach(Card c in cardToThrow)
                {
                    // Removal is done after picking, because removing earlier would shift the
                    // stored indices.
                    cardsInHand.Remove(c);
                }
				
                return cardToThrow;
            }
        }

        return cardToThrow;
    }

	public override List<Card> ThrowThreeOfSpades()
	{
		List<Card> cardToThrow = new List<Card>();

		List<int> index = indexOf(Card.CardNumber.Three);

		if(index.Count >= 3)
		{
			// Fifty percent chance of playing three Threes. If the coin says no, the smaller
			// counts below are tried.
			bool throwRandomCard = Random.Range(0, 2) > 0 ;

			if(throwRandomCard)
			{
				int rnd1 = 0, rnd2 = 0, rnd3 = 0;

				foreach(int i in index)
				{
					if(cardsInHand[i].getSuit() == Card.CardSuit.Spade)
					{
						// Takes the first Spade Three, then removes its index so the random picks
						// below cannot repeat it.
						rnd1 = i;
						index.Remove(rnd1);
						break;
					}
				}
				rnd2 = index[Random.Range(0, index.Count)];
				index.Remove(rnd2);
				rnd3 = index[Random.Range(0, index.Count)];
				index.Remove(rnd3);


				Card c1 = cardsInHand[rnd1];
				Card c2 = cardsInHand[rnd2];
				Card c3 = cardsInHand[rnd3];
				cardToThrow.Add(c1);
				cardToThrow.Add(c2);
				cardToThrow.Add(c3);

				cardsInHand.Remove(c1);
				cardsInHand.Remove(c2);
				cardsInHand.Remove(c3);

				return cardToThrow;
			}
		}
		if(index.Count >= 2)
		{
			bool throwRandomCard = Random.Range(0, 2) > 0 ;

			if(throwRandomCard)
			{
				int rnd1 = 0, rnd2 = 0;
				
				foreach(int i in index)
				{
					if(cardsInHand[i].getSuit() == Card.CardSuit.Spade)
					{
						rnd1 = i;
						index.Remove(rnd1);
						break;
					}
				}
				rnd2 = index[Random.Range(0, index.Count)];
				index.Remove(rnd2);


				Card c1 = cardsInHand[rnd1];
				Card c2 = cardsInHand[rnd2];

				cardToThrow.Add(c1);
				cardToThrow.Add(c2);


				cardsInHand.Remove(c1);
				cardsInHand.Remove(c2);
				return cardToThrow;
			}
		}
		if(index.Count >= 1)
		{
			// A single three thrown is the three of spades.
			int rnd1 = index.Find(i => cardsInHand[i].getSuit() == Card.CardSuit.Spade);

			index.Remove(rnd1);

			Card c1 = cardsInHand[rnd1];

			cardToThrow.Add(c1);

			cardsInHand.Remove(c1);
			return cardToThrow;
		}
		return cardToThrow;
	}

    List<int> indexOf(Card.CardNumber number)
    {
        List<int> index = new List<int>();

        for (int i = 0; i < cardsInHand.Count; i++)
        {
            if (cardsInHand[i].getNumber() == number)
            {
                index.Add(i);
            }
        }
        return index;
    }
}
