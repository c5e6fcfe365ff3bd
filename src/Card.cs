using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A playing card that shows its back until Show(true), toggles selection on tap and eases toward a
/// destination each frame.
/// </summary>
public class Card : MonoBehaviour {

    [SerializeField]
    private Sprite background; //adds a background so it will be able to find the sprite on the asset.
    [SerializeField]
    private Sprite foreground; //adds foreground
    [SerializeField]
    private CardSuit suit; //cards have 4 suits, clubs, etc.
    [SerializeField]
    private CardNumber number; //cards also have numbers as values
    private SpriteRenderer _renderer; //renders the card sprite
    private bool selected;
    [SerializeField]
    private float movementSpeed = 1;

    public bool InputLocked { get; set; } //when true, clicks on the card are ignored
    private Vector3 destination = Vector3.zero;
    private Vector3 myPosition = Vector3.zero;
    /// <summary>
    /// Both positions start at the placed spot so the card does not drift toward the origin on its
    /// first frame.
    /// </summary>
    private void Start() {
        _renderer = GetComponent<SpriteRenderer>(); //connects to card renderer on start.
        _renderer.sprite = background; //sets the background of the card when it first shows on game launch. 
        destination = transform.position;
        myPosition = transform.position;
    }

    /// <summary>
    /// Snaps immediately and resets the resting point, unlike MoveTo which only sets where the card
    /// eases to.
    /// </summary>
    public void SetTransformPosition(Vector3 pos) {
        myPosition = pos;
        destination = pos;
        transform.position = pos;
    }

    private void Update() {
        // Lerps localPosition while MoveTo and Clicked set world-space values, so they only agree
        // when the parent sits at the origin without rotation.
        transform.localPosition = Vector3.Lerp(transform.localPosition, destination, Time.deltaTime * movementSpeed); //smooths the movement of where the destination is, for the card
    }

    /// <summary>
    /// Selection raises the card 0.2 above its resting point; a second tap returns it there, so
    /// repeated taps never stack the offset.
    /// </summary>
    private void Clicked() {
        selected = !selected;
        Vector3 d = myPosition;
        if (selected) {
            d.y += 0.2f;
        }
        destination = d;
        // Jumps straight to the new spot instead of easing, so the tap feels instant.
        transform.position = d;
    }

    private void OnMouseDown() {
        if (!InputLocked) { //checks if the input is locked, if not its clicked.
            Clicked();
        }
    }

    public void setSpeed(float s) {
        movementSpeed = s;
    }  //sets the movement speed

    public bool IsSelected() {
        return selected;
    }  //checks if selected

    /// <summary>
    /// Keeps the current depth so moving a card never changes which sprite draws on top.
    /// </summary>
    public void MoveTo(Vector3 position) {

        position.z = transform.position.z;
        destination = position;
        myPosition = position;
    }  //sends to specified point

    public void setSuit(CardSuit suit) {
        this.suit = suit;
    }  //sets the card suit

    public Vector3 getDestination() {
        return destination;
    }

    public CardSuit getSuit() {
        return suit;
    }  //returns the card suit

    public void setNumber(CardNumber number) {
        this.number = number;
    }  //sets the cards number

    public CardNumber getNumber() {
        return number;
    } //returns the cards number

    public Sprite getBack() {
        return background;
    }  //gets the backs of the cards

    public Sprite getForeground() {
        return foreground;
    }  //gets the front of the cards

    public void setBack(Sprite back) {
        background = back;
    } //sets the back

    public void setForeground(Sprite foreground) {
        this.foreground = foreground;
    } //sets the front

    /// <summary>
    /// False until Start has run, so Show would throw before then.
    /// </summary>
    public bool Ready() {
        return _renderer != null;
    } //checks if the card renderer is there

    /// <summary>
    /// Flip the cards
    /// </summary>
    /// <param name="isShow">if true foreground card is shown, otherwise background</param>
    public void Show(bool isShow) {
        if (_renderer == null) {
            throw new MissingComponentException("Card Renderer not found: " + getNumber() + "/" + getSuit());
        }

        if (!isShow) {
            _renderer.sprite = background;
        }
        else {
            _renderer.sprite = foreground;
        }


    } //flips the card

    /// <summary>
    /// Orders by number alone; cards of different suits with the same number compare equal.
    /// </summary>
    public class CardComparer : Comparer<Card> {

        public override int Compare(Card x, Card y) {
            if (x.getNumber() == y.getNumber()) {
                return 0;
            }
            // Relies on the enum order of CardNumber, so Three is lowest and Red_Joker highest.
            bool isSmaller = x.getNumber() < y.getNumber();
            if (isSmaller) {
                return -1;
            }
            return 1;
        }

    }

    /// <summary>
    /// Possible card suits
    /// </summary>
    public enum CardSuit {
        Club,
        Spade,
        Diamond,
        Heart
    }

    /// <summary>
    /// Possible card numbers
    /// </summary>
    public enum CardNumber {
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
        Nine,
        Ten,
        Jack,
        Queen,
        King,
        A,
        Two,
        Black_Joker,
        Red_Joker
    }

}
