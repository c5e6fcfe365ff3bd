/*
 * Runs a four-seat card game with the user at the bottom and three computer opponents at left, top
 * and right, whose AI class comes from the static difficulty. Start lays out the name labels,
 * creates the AIs and asks the deck to deal, and the AddCardIn methods route each dealt card into
 * a seat's hand. Update drives play frame by frame: it waits for dealing, finds the opening seat,
 * then cycles currentTurn through the seats, throwing AI moves onto the table and handing the
 * bottom seat to the Player, which reports back through PlayerPassed or PlayerThrown. Seats that
 * empty their hands are scored into roundPoints; at four entries the totals are updated and the
 * points table shown, and NextRound resets the per-round state for another deal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using GoogleMobileAds.Api;

using System;

public class GameController : MonoBehaviour
{
    [SerializeField]
    TextMesh leftPlayerName;
    [SerializeField]
    TextMesh rightPlayerName;
    [SerializeField]
    TextMesh topPlayerName;
    [SerializeField]
    TextMesh bottomPlayerName;
    [SerializeField]
    Player player;
    [SerializeField]
    Table table;
    [SerializeField]
    Deck deck;
    [SerializeField]
    GameObject pointsTable;
    [SerializeField]
    List<Text> playerNamesText;
    [SerializeField]
    List<Text> roundPointsText;
    [SerializeField]
    List<Text> totalPointsText;
    [SerializeField]
    Text nextRoundText;

    /// <summary>
    /// Set in ShowPointsTable when some total reaches 31; the next NextRound call then goes to the
    /// main menu.
    /// </summary>
    bool gameOver;

    /// <summary>
    /// Created in Start as components on the three name objects; they hold the hands of the
    /// computer seats.
    /// </summary>
    private CardsAI leftAI, rightAI, topAI;

    /// <summary>
    /// Declaration order is the play order: adding 1 modulo 4 moves Left to Top to Right to Bottom
    /// and back to Left.
    /// </summary>
    private enum Turn
    {
        Left,
        Top,
        Right,
        Bottom
    };

    /// <summary>
    /// The seat that acts on the next timed step in Update; as a field it starts at 0, which is
    /// Left.
    /// </summary>
    private Turn currentTurn;

    /// <summary>
    /// A value type: edits need a copy written back into the list, as AddRoundPointsInTotal does.
    /// </summary>
    private struct PlayerPoints
    {
        public int score;
        public string player;
        public PlayerPoints(string p, int s)
        {
            player = p;
            score = s;
        }
    };

	/// <summary>
	/// Sorts by descending score; never returns 0, so equal scores have no stable order.
	/// </summary>
	private class PlayerPointsComparer : Comparer<PlayerPoints>
	{
		public override int Compare(PlayerPoints x, PlayerPoints y)
		{
			bool isGreater = (x.score > y.score) ;
			
			if(isGreater)
			{
				return -1;
			}
			return 1;
		}
	}


    /// <summary>
    /// Decides which CardsAI subclass Start attaches to all three computer seats; any value other
    /// than Easy or Medium gets HardCardsAI.
    /// </summary>
    public enum Difficulty
    {
        Easy,
        Medium,
        Hard
    }
    /// <summary>
    /// Static so it can be set before this scene loads.
    /// </summary>
    public static Difficulty difficulty;

    /// <summary>
    /// False until the first round's opening move; while false the timed turn block in Update does
    /// not run. Later rounds set it straight to true, so the three-of-spades search runs only once
    /// per scene.
    /// </summary>
    bool begin;

    /// <summary>
    /// Time since level load of the last timed step; other code lowers it by 5 so the 0.5 s gap
    /// counts as already passed.
    /// </summary>
    private float lastTurnTime;

    /// <summary>
    /// points keeps running totals in seat order; roundPoints gets one entry per seat in finishing
    /// order, and both lists are matched to each other by player name, not by index.
    /// </summary>
    private List<PlayerPoints> points,roundPoints;

    private BannerView bannerView;

    // Use this for initialization
    void Start()
    {
        string adId = "nothing";
        if (Application.platform == RuntimePlatform.Android)
        {
            adId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
        }

        // A 300 by 50 banner at the top right is requested once per scene; both paths that load
        // the main menu destroy it first.
        AdSize adSize = new AdSize(300, 50);

        bannerView = new BannerView(adId, adSize, AdPosition.TopRight);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
        

        // Orthographic size is half the view height, so these are half-extents from the centre;
        // with size 5 and aspect 1.6 the width is 8 and the left name sits at x = -7.7.
        float cameraHeight = Camera.main.orthographicSize;
        float cameraWidth = cameraHeight * Camera.main.aspect;

        leftPlayerName.transform.position = new Vector3(-cameraWidth + 0.3f, 0);
        rightPlayerName.transform.position = new Vector3(cameraWidth - 0.3f, 0);
        topPlayerName.transform.position = new Vector3(-0.4f, cameraHeight - 0.6f);
        bottomPlayerName.transform.position = new Vector3(0, -cameraHeight + 0.3f);

        // Storing a default the first time means the GetString below always finds a value.
        if(!PlayerPrefs.HasKey(nameController.Key))
        {
            PlayerPrefs.SetString(nameController.Key, "Guest");
        }
        string bottomName = PlayerPrefs.GetString(nameController.Key);

        string leftName = AIPlayersNames.Instance().GetNextRandomName(), 
            topName = AIPlayersNames.Instance().GetNextRandomName(), 
            rightName = AIPlayersNames.Instance().GetNextRandomName();

        // Fixed order Bottom, Left, Top, Right; indices 0 to 3 are used throughout to map seats to
        // players.
        points = new List<PlayerPoints>();
        points.Add(new PlayerPoints(bottomName, 0));
        points.Add(new PlayerPoints(leftName, 0));
        points.Add(new PlayerPoints(topName, 0));
        points.Add(new PlayerPoints(rightName, 0));
        
        roundPoints = new List<PlayerPoints>();

        leftPlayerName.text = leftName;
        topPlayerName.text = topName;
        rightPlayerName.text = rightName;
        bottomPlayerName.text = bottomName;

        
        
        //levels
        if (difficulty == Difficulty.Easy)
        {
            leftAI = leftPlayerName.gameObject.AddComponent<EasyCardsAI>();
            rightAI = rightPlayerName.gameObject.AddComponent<EasyCardsAI>();
            topAI = topPlayerName.gameObject.AddComponent<EasyCardsAI>();
        }
        else if (difficulty == Difficulty.Medium)
        {
            leftAI = leftPlayerName.gameObject.AddComponent<MediumCardsAI>();
            rightAI = rightPlayerName.gameObject.AddComponent<MediumCardsAI>();
            topAI = topPlayerName.gameObject.AddComponent<MediumCardsAI>();
        }
        else 
        {
            leftAI = leftPlayerName.gameObject.AddComponent<HardCardsAI>();
            rightAI = rightPlayerName.gameObject.AddComponent<HardCardsAI>();
            topAI = topPlayerName.gameObject.AddComponent<HardCardsAI>();
        }
        // The points table stays hidden until a round has four scores.
        pointsTable.SetActive(false);

        
        // Dealing starts here; the opening turn is chosen in Update once dealing ends.
        deck.DistributeCards();
    }
    /// <summary>
    /// Only resets state; Update then waits for the deck to stop distributing, picks the opening
    /// seat and clears roundPoints.
    /// </summary>
    public void NextRound()
    {
        if (gameOver)
        {
            bannerView.Destroy();
            // Scene load is requested but the rest of this method still runs.
            Application.LoadLevel("MainMenu");
        }
        deck.Shuffle();
        pointsTable.SetActive(false);
        // Cleared so every seat can be scored again in the new round.
        leftPointsSaved = false;
        rightPointsSaved = false;
        topPointsSaved = false;
        bottomPointsSaved = false;
        pointsTableShowing = false;

        // Makes Update wait for the new deal and pick the starting seat from the last round.
        next = true;
    }

    /// <summary>
    /// One guard per seat, set when that seat's finishing score is recorded, so later passes by the
    /// empty seat add nothing more.
    /// </summary>
    bool leftPointsSaved;
    bool rightPointsSaved;
    bool topPointsSaved;
    bool bottomPointsSaved;

    /// <summary>
    /// Stops the round-end block from adding totals again on later frames while the table is up.
    /// </summary>
    bool pointsTableShowing;

    bool next;

    // Update is called once per frame
    void Update()
    {
        // While a new deal is still running Update returns early, so no turns or scoring happen.
        if (next)
        {
            if (!deck.IsDistributing())
            {
                
                // The player who scored 3 (finished first) last round starts the next one;
                // roundPoints is cleared only after this check.
                for (int i=0; i<points.Count; i++)
                {
                    for(int j=0; j<roundPoints.Count; j++)
                    {
                        // Scores in a round go 3, 2, 1, 0, so the one entry with 3 picks the seat;
                        // for example, if the top seat finished first, it matches points index 2
                        // and currentTurn becomes Top.
                        if(roundPoints[j].player == points[i].player)
                        {
                            if(roundPoints[j].score == 3)
                            {
                                if(i==0)
                                {
                                    currentTurn = Turn.Bottom;
                                }
                                if(i==1)
                                {
                                    currentTurn = Turn.Left;
                                }
                                if(i==2)
                                {
                                    currentTurn = Turn.Top;
                                }
                                if(i==3)
                                {
                                    currentTurn = Turn.Right;
                                }
                            }
                        }
                    }
                }
                // begin is set directly here, so later rounds skip the three-of-spades opening and
                // go straight to timed turns.
                roundPoints.Clear();
                next = false;
                begin = true;
            }
            else
            {
                return;
            }
        }

        //posle svih rundi
        if(roundPoints.Count == 4)
        {
            if (pointsTableShowing)
            {
                return;
            }
            pointsTableShowing = true;

            AddRoundPointsInTotal();
            ShowPointsTable();
            

            return;
        }


        // First round only: whoever holds the three of spades opens with it.
        if (!begin && !deck.IsDistributing())
        {
            // Hands are checked Left, Top, Right, then the user, and each match overwrites
            // currentTurn; if none matches, currentTurn keeps its previous value.
            List<Card> allCards= leftAI.getAllCards();
            foreach(Card c in allCards)
            {
				if(c.getNumber()==Card.CardNumber.Three && c.getSuit() == Card.CardSuit.Spade)
                {
                    currentTurn = Turn.Left;
                }
            }

            allCards = topAI.getAllCards();
            foreach (Card c in allCards)
            {
				if(c.getNumber()==Card.CardNumber.Three && c.getSuit() == Card.CardSuit.Spade)
                {
                    currentTurn = Turn.Top;
                }
            }

            allCards = rightAI.getAllCards();
            foreach (Card c in allCards)
            {
				if(c.getNumber()==Card.CardNumber.Three && c.getSuit() == Card.CardSuit.Spade)
                {
                    currentTurn = Turn.Right;
                }
            }
            allCards = player.getAllCards();
            foreach (Card c in allCards)
            {
				if(c.getNumber()==Card.CardNumber.Three && c.getSuit() == Card.CardSuit.Spade)
                {
                    currentTurn = Turn.Bottom;
                }
            }
            begin = true;
            lastTurnTime = Time.timeSinceLevelLoad;
			
			
            // The opening seat throws through ThrowThreeOfSpades; its name turns blue (0,0,1) to
            // mark who just played and the other three turn white.
            if(currentTurn == Turn.Left)
            {
                table.ThrowCards(leftAI.ThrowThreeOfSpades());
                topPlayerName.color = new Color(1, 1, 1);
                rightPlayerName.color = new Color(1, 1, 1);
                leftPlayerName.color = new Color(0, 0, 1);
                bottomPlayerName.color = new Color(1, 1, 1);
            }
            else if(currentTurn == Turn.Right)
            {
                table.ThrowCards(rightAI.ThrowThreeOfSpades());
                topPlayerName.color = new Color(1, 1, 1);
                rightPlayerName.color = new Color(0, 0, 1);
                leftPlayerName.color = new Color(1, 1, 1);
                bottomPlayerName.color = new Color(1, 1, 1);
            }
			else if(currentTurn == Turn.Top)
			{
                table.ThrowCards(topAI.ThrowThreeOfSpades());
                topPlayerName.color = new Color(0, 0, 1);
                rightPlayerName.color = new Color(1, 1, 1);
                leftPlayerName.color = new Color(1, 1, 1);
                bottomPlayerName.color = new Color(1, 1, 1);
            }

            else
            {
                // The Player is told to force the three of spades before its turn; PlayerPassed
                // and PlayerThrown clear the flag again.
                player.ForceThreeOfSpades = true;
                player.TakeTurn();
                topPlayerName.color = new Color(1, 1, 1);
                rightPlayerName.color = new Color(1, 1, 1);
                leftPlayerName.color = new Color(1, 1, 1);
                bottomPlayerName.color = new Color(0, 0, 1);
                // Set to Right so the increment below wraps to Left, the seat after Bottom.
                currentTurn = Turn.Right;


            }
            // Moves on to the next seat after an AI opening, for example Top (1) becomes Right
            // (2).
            currentTurn = (Turn)(((int)currentTurn + 1) % 4);
        }

        // Computer turns are spaced at least 0.5 s apart; subtracting 5 elsewhere makes the next
        // turn run on the next frame.
        if(begin && Time.timeSinceLevelLoad - lastTurnTime > 0.5f)
        {
            lastTurnTime = Time.timeSinceLevelLoad;
            if (currentTurn == Turn.Left)
            {
                if (leftAI.getAllCards().Count == 0)
                {
                    currentTurn = (Turn)(((int)currentTurn + 1) % 4);
                    // First to finish gets 3, then 2, 1, 0; the saved flag stops a seat being
                    // scored twice while it keeps passing.
                    int score = 3 - roundPoints.Count;

                    // With two seats already in roundPoints the score is 3 - 2 = 1; index 1 in
                    // points is the left seat.
                    if (!leftPointsSaved)
                    {
                        roundPoints.Add(new PlayerPoints(points[1].player, score));
                        leftPointsSaved = true;
                    }
                    

                    // A seat with no cards passes for the rest of the round.
                    table.Pass();
                    lastTurnTime -= 5;
                    return;
                }

                // The AI gets the number on top and how many of it were thrown together, so it can
                // match the group size.
                table.ThrowCards(leftAI.GetNextMove(
                                                        table.NumberOnTableTop(),
                                                        table.CountOfTableTopNumber()
                                                    )
                                );
                topPlayerName.color = new Color(1, 1, 1);
                rightPlayerName.color = new Color(1, 1, 1);
                leftPlayerName.color = new Color(0, 0, 1);
                bottomPlayerName.color = new Color(1, 1, 1);
            }
            else if (currentTurn == Turn.Right)
            {
                if (rightAI.getAllCards().Count == 0)
                {
                    currentTurn = (Turn)(((int)currentTurn + 1) % 4);
                    int score = 3 - roundPoints.Count;

                    if (!rightPointsSaved)
                    {
                        // Index 3 in points is the right seat.
                        roundPoints.Add(new PlayerPoints(points[3].player, score));
                        rightPointsSaved = true;
                    }
                    

                    table.Pass();
                    lastTurnTime -= 5;
                    return;
                }
                    table.ThrowCards(rightAI.GetNextMove(
                                                            table.NumberOnTableTop(),
                                                            table.CountOfTableTopNumber()
                                                        )
                                    );
                topPlayerName.color = new Color(1, 1, 1);
                rightPlayerName.color = new Color(0, 0, 1);
                leftPlayerName.color = new Color(1, 1, 1);
                bottomPlayerName.color = new Color(1, 1, 1);
            }
            else if (currentTurn == Turn.Top)
            {
                if (topAI.getAllCards().Count == 0)
                {
                    currentTurn = (Turn)(((int)currentTurn + 1) % 4);
                    int score = 3 - roundPoints.Count;

                    if (!topPointsSaved)
                    {
                        // Index 2 in points is the top seat.
                        roundPoints.Add(new PlayerPoints(points[2].player, score));
                        topPointsSaved = true;
                    }   
                    

                    table.Pass();
                    lastTurnTime -= 5;
                    return;
                }
                table.ThrowCards(topAI.GetNextMove(
                                                        table.NumberOnTableTop(),
                                                        table.CountOfTableTopNumber()
                                                    )
                                );
                topPlayerName.color = new Color(0, 0, 1);
                rightPlayerName.color = new Color(1, 1, 1);
                leftPlayerName.color = new Color(1, 1, 1);
                bottomPlayerName.color = new Color(1, 1, 1);
            }
            // Plain if, not else-if: after an AI move advances to Bottom... it runs only when
            // currentTurn was already Bottom, since the branches above do not change it before
            // this check.
            if (currentTurn == Turn.Bottom)
            {
                if (player.getAllCards().Count == 0)
                {
                    currentTurn = (Turn)(((int)currentTurn + 1) % 4);
                    int score = 3 - roundPoints.Count;

                    if (!bottomPointsSaved)
                    {
                        // Index 0 in points is the user's seat.
                        roundPoints.Add(new PlayerPoints(points[0].player, score));
                        bottomPointsSaved = true;
                    }
                    

                    table.Pass();
                    lastTurnTime -= 5;
                    return;
                }
                // TakeTurn hands control to the user; the move comes back later through
                // PlayerPassed or PlayerThrown, not as a return value.
                player.TakeTurn();
                topPlayerName.color = new Color(1, 1, 1);
                rightPlayerName.color = new Color(1, 1, 1);
                leftPlayerName.color = new Color(1, 1, 1);
                bottomPlayerName.color = new Color(0, 0, 1);
                // Cancels the increment below so the turn stays on Bottom until PlayerPassed or
                // PlayerThrown advances it.
                currentTurn = (Turn)(((int)currentTurn - 1) % 4);
            }
            // After an AI seat acts the turn advances, for example Right (2) becomes Bottom (3);
            // for Bottom the decrement above turns 3 into 2 and this brings it back to 3.
            currentTurn = (Turn)(((int)currentTurn + 1) % 4);
        }
    }

    /// <summary>
    /// Adds each round score into the total with the same name, so a total of 29 plus a round score
    /// of 3 becomes 32 and crosses the 31 limit checked in ShowPointsTable.
    /// </summary>
    void AddRoundPointsInTotal()
    {
        foreach (PlayerPoints rp in roundPoints)
        {
            for (int i = 0; i < points.Count; i++)
            {
                if (points[i].player == rp.player)
                {
					PlayerPoints p = points[i];
					p.score += rp.score;
					points[i] = p;
                }
            }
        }
    }

    /// <summary>
    /// Sorts roundPoints in place so the rows list round scores from highest down, and each total
    /// is found by name since points keeps seat order.
    /// </summary>
    void ShowPointsTable()
    {
        roundPoints.Sort(new PlayerPointsComparer());
        for (int i = 0; i < roundPoints.Count; i++)
        {
            playerNamesText[i].text = roundPoints[i].player;
            roundPointsText[i].text = roundPoints[i].score.ToString();
            foreach (PlayerPoints p in points)
            {
                if (p.player == roundPoints[i].player)
                {
                    totalPointsText[i].text = p.score.ToString();

                }
            }
        }
        pointsTable.SetActive(true);

        // Position in points, where 0 is the user's seat.
        int counter = 0;
        foreach (PlayerPoints p in points)
        {
            // The first player at 31 or more ends the game; the stats are updated once.
            if (p.score >= 31)
            {
                nextRoundText.text = "Won(" + p.player + ")";

                // Missing stat keys are first stored as 0 so the reads below start from a number.
                if(!PlayerPrefs.HasKey(scoresController.KeyGamesPlayed))
                {
                    PlayerPrefs.SetInt(scoresController.KeyGamesPlayed, 0);
                }
                if (!PlayerPrefs.HasKey(scoresController.KeyGamesWon))
                {
                    PlayerPrefs.SetInt(scoresController.KeyGamesWon, 0);
                }
                if (!PlayerPrefs.HasKey(scoresController.KeyTotalPoints))
                {
                    PlayerPrefs.SetInt(scoresController.KeyTotalPoints, 0);
                }
                
                
                int gamesPlayed = PlayerPrefs.GetInt(scoresController.KeyGamesPlayed),
                    gamesWon = PlayerPrefs.GetInt(scoresController.KeyGamesWon),
                    totalPoints = PlayerPrefs.GetInt(scoresController.KeyTotalPoints);

                // Counter 0 is the user's entry, so a game is counted as won only when the user
                // reached 31.
                if (counter == 0)
                {
                    gamesWon++;
                }
                // Adds the user's total, not the winner's.
                totalPoints += points[0].score;
                gamesPlayed++;

                PlayerPrefs.SetInt(scoresController.KeyGamesPlayed, gamesPlayed);
                PlayerPrefs.SetInt(scoresController.KeyGamesWon, gamesWon);
                PlayerPrefs.SetInt(scoresController.KeyTotalPoints, totalPoints);


                // The break means only the first total at 31 or more in seat order is named
                // winner: if the user has 31 and the left seat 33, the user is shown and counted
                // as winning.
                gameOver = true;
                break;
            }
            counter++;
        }
    }

    public void GotToMainMenu()
    {
		// The banner is destroyed before leaving, as NextRound does on game over.
		bannerView.Destroy();
		
        Application.LoadLevel("MainMenu");

        
    }

    //function called from deck to tell gameController to storeCard
    public void AddCardInLeft(Card c)
    {
        // Dealt cards go straight into the seat's hand; the bottom seat's cards go to the Player
        // instead of an AI.
        leftAI.AddCard(c);
    }
    public void AddCardInRight(Card c)
    {
        rightAI.AddCard(c);
    }
    public void AddCardInTop(Card c)
    {
        topAI.AddCard(c);
    }
    public void AddCardInBottom(Card c)
    {
        player.AddCard(c);
    }

    /// <summary>
    /// These pass-throughs let other objects read the table top through this controller.
    /// </summary>
    public Card.CardNumber NumberOnTableTop()
    {
        return table.NumberOnTableTop();
    }

    public int CountOfTableTopNumber()
    {
        return table.CountOfTableTopNumber();
    }

    /// <summary>
    /// Called by the user's Player; advances the turn and lets the next AI act without the 0.5 s
    /// wait.
    /// </summary>
    public void PlayerPassed()
    {
        table.Pass();
        // Both passing and throwing clear the flag, so forcing the three of spades lasts only for
        // the user's opening move.
        player.ForceThreeOfSpades = false;
        
        currentTurn = (Turn)(((int)currentTurn + 1) % 4);
        lastTurnTime -= 5;
    }

    public void PlayerThrown(List<Card> cards)
    {
        table.ThrowCards(cards);
        player.ForceThreeOfSpades = false;

        // Moves the turn from Bottom to Left, and lowering lastTurnTime lets the left AI act on
        // the next frame.
        currentTurn = (Turn)(((int)currentTurn + 1) % 4);
        lastTurnTime -= 5;
    }
}
