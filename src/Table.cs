using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Represents/Holds a card up at the top of the deck
/// </summary>
public class Table : MonoBehaviour {
    private int lastCount;  //adds last count
    private Card.CardNumber lastNumber = (Card.CardNumber)(-1); //adds last number, below Three while the table is empty
    private float lastAngle; //adds last angle
    private List<Card> cardsInTable; //cards currently on the table
    private int pass; //counts consecutive passes
    private float z = 100f; //depth of the next cards thrown on the table

    private void Start() {
        cardsInTable = new List<Card>();
    }

    /// <summary>
    /// An empty list counts as a pass rather than a throw.
    /// </summary>
    public void ThrowCards(List<Card> cards) {
        if(cards.Count == 0) {
            Pass(); //if player has passed, go to next player
            return;
        }

        foreach (Card c in cards) { //flips all the cards face up
            c.Show(true);
        }

        // Any real throw breaks a run of passes.
        pass = 0;

        // Each throw gets its own parent so the whole group can be tilted and later destroyed
        // together.
        GameObject container = new GameObject(); //container for the thrown cards
        Vector3 contPos = transform.position;
        contPos.z = z;
        // Every throw and card sits 0.1 nearer the camera so newer cards draw over older ones.
        z -= 0.1f;
        container.transform.position = contPos;

        int middle = cards.Count / 2; //centres the cards around the middle so they don't go off screen
        lastCount = cards.Count;
        // Only the first card's number is recorded, so mixed throws are summarised by their first
        // card.
        lastNumber = cards[0].getNumber();
        // For 3 cards middle is 1, so cards sit at -0.4, 0 and 0.4; even counts lean one slot
        // right.
        float cardX = -middle * 0.4f;
        foreach (Card c in cards) { //lays the cards out side by side in the container
            c.transform.rotation = Quaternion.Euler(Vector3.zero);
            c.transform.parent = container.transform;
            z -= 0.1f;
            c.SetTransformPosition(new Vector3(cardX, 0, z));
            cardX += 0.4f;
            cardsInTable.Add(c);
        }
        container.transform.rotation = Quaternion.Euler(new Vector3(0, 0, lastAngle)); //tilts the cards by the last angle
        lastAngle -= 30; //next cards are tilted 30 degrees further
    }

    public void Pass() { //determines when a player has passed
        pass++;
        // Three passes in a row means everyone else passed among four players, so the table
        // resets.
        if (pass >= 3) {
            pass = 0;

            Clear(); //removes all cards from the table
            lastCount = 0;
            lastAngle = 0;
            // Minus one lies below Three, so any card beats an empty table.
            lastNumber = (Card.CardNumber)(-1);
        }
    }

    /// <summary>
    /// Current card number at the top.
    /// </summary>
    public Card.CardNumber NumberOnTableTop() {
        return lastNumber;
    }

    /// <summary>
    /// Returns count of cards at the top of the table (usually used with NumberOnTableTop)
    /// </summary>
    /// <returns></returns>
    public int CountOfTableTopNumber() {
        return lastCount;
    }

    /// <summary>
    /// Several cards share a container, so the same parent may be destroyed more than once in this
    /// loop.
    /// </summary>
    public void Clear() {
        foreach (Card c in cardsInTable) { //destroys the containers holding the cards
            Destroy(c.transform.parent.gameObject);
        }
        cardsInTable.Clear();
    }

}
