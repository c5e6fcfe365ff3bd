using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// The human seat. Update checks the selected cards again every frame and shows the throw button
/// only for a legal play.
/// </summary>
public class Player : MonoBehaviour {

	private List<Card> cardsInHand;
	private bool myTurn;

	[SerializeField]
	private TextMesh myNameText;
	[SerializeField]
	private Button pass;
	[SerializeField]
	private Button throwCards;

	private GameController controller;

	public bool ForceThreeOfSpades { get; set; }

	// Use this for initialization
	void Start () {
		cardsInHand = new List<Card> ();
		controller = Camera.main.GetComponent<GameController> ();
	}

	/// <summary>
	/// Dealt cards stay locked until this player's turn.
	/// </summary>
	public void AddCard(Card c) {
		cardsInHand.Add (c);
		c.InputLocked = true;
	}

	public void RemoveCard(Card c) {
		cardsInHand.Remove (c);
	}

	/// <summary>
	/// With an empty hand the turn is not taken and the cards stay locked.
	/// </summary>
	public void TakeTurn ()
	{
		if (cardsInHand.Count == 0)
			return;
		myTurn = true;
		foreach (Card card in cardsInHand) {
			card.InputLocked = false;
		}
		myNameText.color = new Color (0, 0, 255);

	}

	public List<Card> getAllCards() {
		return cardsInHand;
	}

	// Update is called once per frame
	void Update ()
	{
		// Both buttons are hidden first on every frame. Each early return below leaves throw
		// hidden, so only a path that passes every check shows it.
		throwCards.gameObject.SetActive (false);
		pass.gameObject.SetActive (false);
		if (this.myTurn) {
			
			pass.gameObject.SetActive (true);

			List<Card> listSelectedCards = this.CardsSelected ();
			int countOfTableTopNumber = this.controller.CountOfTableTopNumber ();
			Card.CardNumber tableTopNumber = this.controller.NumberOnTableTop ();

			// No play holds more than five cards.
			if (countOfTableTopNumber > 5 || listSelectedCards.Count > 5) return;


			if (listSelectedCards.Count == 0) {
				this.throwCards.gameObject.SetActive (false);
				return;
			}

			//first throw
			if (countOfTableTopNumber == 0 && listSelectedCards.Count > 0) {
				Card firstCard = listSelectedCards [0];
				if (listSelectedCards.Count <= 4) { // Condition 1 - a group of up to 4 cards of the same rank is valid

					// Check if it is going to throw same card
					foreach (Card card in listSelectedCards) {
						if (card.getNumber () != firstCard.getNumber ()) {
							return;
						}
					}

					// The opening throw may be required to include the three of spades.
					if (ForceThreeOfSpades) {
						bool found = false;
						foreach (Card card in listSelectedCards) {
							if (card.getNumber () == Card.CardNumber.Three && card.getSuit() == Card.CardSuit.Spade) {
								found = true;
							}
						}

						if (!found) {
							return;
						}
					}
				}

				if (listSelectedCards.Count == 5) { // Condition 2 - a group of five cards that form a five card sequence (also known as a scale) is valid

					// Sorting puts the run in rank order, so each card must be exactly one rank
					// above the one before.
					listSelectedCards.Sort (new Card.CardComparer ());
					Card.CardNumber prior = listSelectedCards [0].getNumber ();
					Card.CardNumber currentBigestNum = listSelectedCards [0].getNumber ();
					// After sorting, a run led by Three with A in fourth place is the wrap-around
					// run, and it is ranked by A rather than by Three.
					if (currentBigestNum == Card.CardNumber.Three && listSelectedCards [3].getNumber () == Card.CardNumber.A) {
						currentBigestNum = Card.CardNumber.A;
					}

					if (currentBigestNum > tableTopNumber) {
						for (int i = 1; i < listSelectedCards.Count; i++) {
							bool isCyclicScale = false;

							// Five followed by A is the wrap-around step, accepted even though
							// those ranks are not adjacent.
							if (prior == Card.CardNumber.Five && listSelectedCards [i].getNumber () == Card.CardNumber.A) {
								isCyclicScale = true;
							}

							// A joker can never be part of a run.
							if (listSelectedCards [i].getNumber () == Card.CardNumber.Black_Joker) {
								return;
							}


							if (prior + 1 != listSelectedCards [i].getNumber () && !isCyclicScale) {
								return;
							}
							prior = listSelectedCards [i].getNumber ();
						}

						if (ForceThreeOfSpades) {
							bool found = false;
							foreach (Card card in listSelectedCards) {
								if (card.getNumber () == Card.CardNumber.Three && card.getSuit() == Card.CardSuit.Spade) {
									found = true;
								}
							}
							if (!found) {
								return;
							}
						}
						this.throwCards.gameObject.SetActive (true);

					} else {
						return;
					}

				}
				// Groups of one to four that passed the checks reach here, while a failed run has
				// already returned.
				this.throwCards.gameObject.SetActive (true);
				return;
			} 

			// Condition 3 - a five card sequence that beats the sequence on top of the stack is valid
			if (countOfTableTopNumber == 5 && listSelectedCards.Count == 5) {
				listSelectedCards.Sort (new Card.CardComparer ());
				Card.CardNumber last = listSelectedCards [0].getNumber ();
				Card.CardNumber currentBigestNum = listSelectedCards [0].getNumber ();
			
				// A run ending in Two is valid only when it starts at Three, which is the
				// wrap-around run.
				if (listSelectedCards [4].getNumber () == Card.CardNumber.Two && listSelectedCards [0].getNumber () != Card.CardNumber.Three) {
					return;
				}
			
				if (currentBigestNum == Card.CardNumber.Three && listSelectedCards [3].getNumber () == Card.CardNumber.A) {
					currentBigestNum = Card.CardNumber.A;
				}
			
				// Enum values order the ranks, so comparing them compares rank.
				if (currentBigestNum > tableTopNumber) {
					for (int i = 1; i < listSelectedCards.Count; i++) {
						bool isCyclicScale = false;
						if (last == Card.CardNumber.Five && listSelectedCards [i].getNumber () == Card.CardNumber.A) {
							isCyclicScale = true;
						}
						if (listSelectedCards [i].getNumber () == Card.CardNumber.Black_Joker) {
							return;
						}
									
						if (last + 1 != listSelectedCards [i].getNumber () && !isCyclicScale) {
							return;
						}
						last = listSelectedCards [i].getNumber ();
					}
					this.throwCards.gameObject.SetActive (true);
				}
			}

			// Condition 4 - a group of cards which is of the same rank as the top of the stack is valid
			if (countOfTableTopNumber == listSelectedCards.Count) {
				Card firstCard = listSelectedCards [0];
				foreach (Card card in listSelectedCards) {
					if (card.getNumber () != firstCard.getNumber ()) {
						return;
					}
				}
				// The rank must be strictly higher. Equal counts also cover a single on a single
				// and a pair on a pair.
				if (firstCard.getNumber () > tableTopNumber) {
					this.throwCards.gameObject.SetActive (true);
				}
			}
		}
	}

	/// <summary>
	/// A new list is built on each call, so sorting the result in Update leaves the hand order
	/// unchanged.
	/// </summary>
	private List<Card> CardsSelected ()
	{
		List<Card> listSelectedCards = new List<Card> ();
		foreach (Card card in cardsInHand) {
			if (card.IsSelected ()) {
				listSelectedCards.Add (card);
			}
		}
		return listSelectedCards;
	}

	public void PassClicked() {
		this.myNameText.color = new Color (1, 1, 1);
		this.myTurn = false;
		foreach (Card card in cardsInHand) {
			card.InputLocked = true;
		}
		this.controller.PlayerPassed ();
	}

	/// <summary>
	/// The thrown cards leave the hand before the controller is told of them.
	/// </summary>
	public void ThrowClicked() {
		this.myNameText.color = new Color (1, 1, 1);
		this.myTurn = false;
		foreach (Card card in cardsInHand) {
			card.InputLocked = true;
		}
		List<Card> selectedCards = this.CardsSelected ();
		// The table reads a throw by its first card, so a run goes lowest first, and the
		// wrap-around run from A, as Update ranks it.
		selectedCards.Sort (new Card.CardComparer ());
		if (selectedCards.Count == 5 && selectedCards [0].getNumber () == Card.CardNumber.Three && selectedCards [3].getNumber () == Card.CardNumber.A) {
			selectedCards.AddRange (selectedCards.GetRange (0, 3));
			selectedCards.RemoveRange (0, 3);
		}
		foreach (Card card in selectedCards) {
			cardsInHand.Remove (card);
		}
		this.controller.PlayerThrown (selectedCards);
	}
}
