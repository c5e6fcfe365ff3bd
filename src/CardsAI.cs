/*
 * Keeps an AI player's hand in a list that is created in Start, so AddCard needs Start to have run
 * first. Each added card gets its input locked. Subclasses must override GetNextMove and
 * ThrowThreeOfSpades, because the base versions throw.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardsAI : MonoBehaviour {

	protected List<Card> cardsInHand;
    
	void Start () {
        cardsInHand = new List<Card>();
	}

    public void AddCard(Card c)
    {
		cardsInHand.Add(c);
		c.InputLocked = true;
    }

    public void RemoveCard(Card c)
    {
        cardsInHand.Remove(c);
    }

    public List<Card> getAllCards()
    {
        // Returns the live list, so any change a caller makes alters the hand itself.
        return cardsInHand;
    }

    public virtual List<Card> GetNextMove(Card.CardNumber numberOnTop, int count)
    {
        throw new MissingComponentException("Get next move not overridden");
    }

	public virtual List<Card> ThrowThreeOfSpades()
	{
		throw new MissingComponentException("Throw three of spades not overridden");
	}
}
