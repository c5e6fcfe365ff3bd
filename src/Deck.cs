/*
 * Builds a shuffled pile of card objects from the serialized card data, then deals them one per
 * frame to four seats around the screen edges. Each card goes both to a screen position and to the
 * matching hand on the GameController found on the main camera. Cards are dealt in turn to left,
 * top, right and bottom. Only bottom cards are shown face up and left unlocked for input.
 * DistributeCards starts dealing, and Shuffle rebuilds the pile and deals again.
 */
using System.Collections.Generic;
using UnityEngine;

public class Deck : MonoBehaviour
{
    [System.Serializable]
    public struct CardMeta
    {
        [SerializeField]
        public Card.CardNumber number;
        [SerializeField]
        public Card.CardSuit suit;
        [SerializeField]
        public Sprite image;
    };

    [SerializeField]
    private GameObject cardPrefab;
    [SerializeField]
    private Sprite cardBackground;
    [SerializeField]
    private List<CardMeta> cardsData;
    
    private List<Card> cardsInDeck;

    private bool canDistribute;

    private float lastThrown;
    /// <summary>
    /// Minimum gap in seconds between two dealt cards, measured on Time.timeSinceLevelLoad.
    /// </summary>
    private float throwWaitTime=0.05f;

    private float cardsOffset = 0.5f;

    private int cardsThrown;

    private float startPoint;

    private float xMax,yMax;

    private float sideBarSize = 1.5f;

    GameController controller;

    void Start()
    {
        // Half the spread of a seat's cards: 0.5 * 6 = 3 units, the first card's offset from the
        // centre.
        startPoint =cardsOffset*6;

        // orthographicSize is half the view height, so xMax and yMax are the distances from the
        // centre to the screen edges.
        yMax = Camera.main.orthographicSize;
        xMax = yMax * Camera.main.aspect;
        
        controller = Camera.main.GetComponent<GameController>();

        AddCardsInDeck();
        

    }

    void AddCardsInDeck()
    {
        canDistribute = false;
        cardsThrown = 0;
        Vector3 initialPosition = Vector3.zero;
        // Each later card gets 0.1 lower z and 0.02 more x, so the pile shows as a slightly fanned
        // stack.
        initialPosition.z = 100;

        cardsInDeck = new List<Card>();

        List<CardMeta> temp = new List<CardMeta>(cardsData);

        // Picks a random remaining entry and removes it, so each entry is used exactly once in
        // random order.
        while(temp.Count > 0)
        {
            int rnd = Random.Range(0, temp.Count);
            CardMeta card = temp[rnd];
            temp.RemoveAt(rnd);

            GameObject go = (GameObject)Instantiate(cardPrefab, initialPosition, Quaternion.identity);
            Card c = go.GetComponent<Card>();
            c.setNumber(card.number);
            c.setBack(cardBackground);
            c.setForeground(card.image);
            c.setSuit(card.suit);

            initialPosition.x += 0.02f;
            initialPosition.z -= 0.1f;

            cardsInDeck.Add(c);
        }
    }

    void Update()
    {
        // Deals at most one card per frame, and only once the first card reports Ready and the
        // wait time has passed.
        if (canDistribute && cardsThrown < cardsInDeck.Count && cardsInDeck[0].Ready() && Time.timeSinceLevelLoad - lastThrown > throwWaitTime)
        {
            Vector3 newPosition = Vector3.zero;

            // Slot within the seat's row; for example the 10th card (cardsThrown 9) goes to top,
            // since 9 % 4 = 1, in slot 2, at x = 3 - 2 * 0.5 = 2.
            int firstPlace = cardsThrown / 4;

            
            Vector3 newRotation = Vector3.zero;

            bool newLock = true;
            bool show = false;

            if (cardsThrown % 4 == 0)
            {
                newPosition.x = -xMax + sideBarSize;
                newPosition.y = -startPoint;
                newPosition.y += firstPlace * (cardsOffset);
                newRotation.z = 90;

                controller.AddCardInLeft(cardsInDeck[cardsThrown]);
            }
            else if (cardsThrown % 4 == 1)
            {
                newPosition.y = yMax - (sideBarSize + 0.3f);
                newPosition.x = startPoint;
                newPosition.x -= firstPlace * (cardsOffset);

                controller.AddCardInTop(cardsInDeck[cardsThrown]);
            }
            else if (cardsThrown % 4 == 2)
            {
                newPosition.x = xMax - sideBarSize;
                newPosition.y = startPoint;
                newPosition.y -= firstPlace * (cardsOffset);
                newRotation.z = 90;

                controller.AddCardInRight(cardsInDeck[cardsThrown]);
            }
            else
            {
                newPosition.y = -yMax + sideBarSize;
                newPosition.x = -startPoint;
                newPosition.x += firstPlace * (cardsOffset);
                
                // Only the bottom seat's cards are face up and take input.
                newLock = false;
                show = true;

                controller.AddCardInBottom(cardsInDeck[cardsThrown]);
            }

            lastThrown = Time.timeSinceLevelLoad;


            cardsInDeck[cardsThrown].MoveTo(newPosition);
            cardsInDeck[cardsThrown].transform.Rotate(newRotation);
            cardsInDeck[cardsThrown].InputLocked = newLock;
            cardsInDeck[cardsThrown].Show(show);
            cardsThrown++;
        }
        
    }

    public bool IsDistributing()
    {
        // Stays true from pile creation until every card is dealt, even before DistributeCards is
        // called.
        return cardsThrown < cardsInDeck.Count;
    }

    public void DistributeCards()
    {
        canDistribute = true;
    }

    public void Shuffle()
    {
        AddCardsInDeck();
        DistributeCards();
    }
}
