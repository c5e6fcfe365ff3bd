/*
 * Runs the game end to end through Program.Start and Program.Command as a player would, stepping
 * the engine frame by frame and reading the built scene's objects from Scenes. The constructor
 * clears PlayerPrefs and restarts the program, so every test starts with no saved name or scores.
 * Helpers read the table: the seat drawn in blue is the one whose turn it is, the bottom seat is
 * the user, and a card with a parent lies on the table. Commands return null when they succeed,
 * which several tests assert.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job that needs a scene, through the scenes and frames of the start as a player runs it.
/// </summary>
public class SceneTests
{
    public SceneTests()
    {
        PlayerPrefs.DeleteAll();
        Program.Start();
    }

    static TextMesh[] Seats()
    {
        // The order left, top, right, bottom is used by index below, where the first three are the
        // computer seats.
        return new[] { Scenes.left, Scenes.top, Scenes.right, Scenes.bottom };
    }

    static TextMesh BlueSeat()
    {
        // Blue means zero red and green with some blue; null when no seat is blue.
        return Array.Find(Seats(), s => s.color.r == 0 && s.color.g == 0 && s.color.b > 0);
    }

    static List<Card> HandOf(TextMesh seat)
    {
        // The user's hand comes from Scenes.player; every other seat carries a CardsAI component.
        return seat == Scenes.bottom ? Scenes.player.getAllCards() : seat.GetComponent<CardsAI>().getAllCards();
    }

    static List<Card> CardsOnTable()
    {
        return Engine.FindAll<Card>().FindAll(c => c.transform.parent != null);
    }

    static bool IsThreeOfSpades(Card c)
    {
        return c.getNumber() == Card.CardNumber.Three && c.getSuit() == Card.CardSuit.Spade;
    }

    static BannerView Banner()
    {
        // Reads the controller's private bannerView field by reflection, so renaming that field
        // breaks the banner tests.
        return (BannerView)typeof(GameController).GetField("bannerView", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Scenes.game);
    }

    static bool Shown(UnityEngine.UI.Button button)
    {
        return button.gameObject.activeSelf;
    }

    /// <summary>
    /// The user throws the first card that shows Throw, and passes otherwise.
    /// </summary>
    static void PlayUserTurn()
    {
        // Each card is tried alone: if Throw appears it is thrown, otherwise the second click
        // deselects it; with none throwable the user passes.
        for (int i = 0; i < Scenes.player.getAllCards().Count; i++)
        {
            Program.Command("click " + i);
            if (Shown(Scenes.throwCards))
            {
                Assert.Null(Program.Command("throw"));
                return;
            }
            Program.Command("click " + i);
        }
        Assert.Null(Program.Command("pass"));
    }

    static void PlayRound()
    {
        // Capped at 500 user turns so a stuck round fails the assert below instead of looping
        // forever.
        for (int turn = 0; turn < 500 && !Scenes.pointsTable.activeSelf; turn++)
        {
            PlayUserTurn();
        }
        Assert.True(Scenes.pointsTable.activeSelf);
    }

    [Fact]
    public void SplashLoadsTheMenuAfterFourSeconds()
    {
        Engine.Load(Scenes.First);
        int frames = 0;
        while (Engine.SceneName == Scenes.First)
        {
            Engine.Frame();
            frames++;
        }
        Assert.Equal("MainMenu", Engine.SceneName);
        // At 0.02 s a frame, 4.001 to 4.05 s allows only 201 or 202 frames, so the menu must not
        // load by frame 200.
        Assert.InRange(frames * Time.deltaTime, 4.001f, 4.05f);
    }

    [Theory]
    [InlineData("easy", typeof(EasyCardsAI))]
    [InlineData("medium", typeof(MediumCardsAI))]
    [InlineData("hard", typeof(HardCardsAI))]
    public void DifficultyPicksTheComputerPlayers(string command, Type ai)
    {
        Assert.Null(Program.Command(command));
        Assert.Equal("Level", Engine.SceneName);
        Assert.All(new[] { Scenes.left, Scenes.top, Scenes.right }, s => Assert.IsType(ai, s.GetComponent<CardsAI>()));
    }

    [Fact]
    public void SavedNameShowsAtTheBottomSeat()
    {
        // Saving before the name panel is open returns a message and keeps the default Guest; once
        // the panel is open the save sticks, and the next game shows it on the bottom seat.
        Assert.NotNull(Program.Command("save Alice"));
        Program.Command("name");
        Assert.Equal("Guest", Scenes.nameField.text);
        Program.Command("save Alice");
        Program.Command("name");
        Assert.Equal("Alice", Scenes.nameField.text);
        Program.Command("easy");
        Assert.Equal("Alice", Scenes.bottom.text);
    }

    [Fact]
    public void ScoresShowZeroUntilWritten()
    {
        // Unwritten keys read as 0 through GetInt.
        Program.Command("scores");
        Assert.Equal(new[] { "0", "0", "0" }, new[] { Scenes.gamesPlayed.text, Scenes.gamesWon.text, Scenes.pointsEarned.text });
        PlayerPrefs.SetInt(scoresController.KeyGamesPlayed, 4);
        PlayerPrefs.SetInt(scoresController.KeyGamesWon, 1);
        PlayerPrefs.SetInt(scoresController.KeyTotalPoints, 57);
        Program.Command("scores");
        Assert.Equal(new[] { "4", "1", "57" }, new[] { Scenes.gamesPlayed.text, Scenes.gamesWon.text, Scenes.pointsEarned.text });
    }

    [Fact]
    public void RulesStartInEnglishAndSwitchLanguage()
    {
        string english = Scenes.rulesText.text;
        Assert.StartsWith("It uses the classic deck", english);
        Program.Command("rules fr");
        Assert.StartsWith("Il utilise", Scenes.rulesText.text);
        Program.Command("rules el");
        Assert.StartsWith("Χρησιμοποιεί", Scenes.rulesText.text);
        Program.Command("rules en");
        Assert.Equal(english, Scenes.rulesText.text);
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        // Console.Out is swapped for a writer to catch what OpenURL prints, and restored before
        // asserting; each link prints one line, in order.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Program.Command("web");
        Program.Command("fb");
        Console.SetOut(console);
        Assert.Equal("Opened http://solrelin.eu/\nOpened https://www.facebook.com/solrelin/\n", output.ToString());
    }

    [Fact]
    public void PanelsShowOneAtATime()
    {
        Program.Command("name");
        // Panels show through an Animator bool named Visible; opening scores clears it on the name
        // panel.
        Assert.True(Scenes.namePanel.GetComponent<Animator>().GetBool("Visible"));
        Program.Command("scores");
        Assert.False(Scenes.namePanel.GetComponent<Animator>().GetBool("Visible"));
        Assert.True(Scenes.scoresPanel.GetComponent<Animator>().GetBool("Visible"));
    }

    [Fact]
    public void BackgroundFillsTheCameraView()
    {
        Vector3 scale = Scenes.background.transform.localScale;
        // Worked: x is 2·5·16/9/10.24 ≈ 1.7361 and y is 2·5/7.68 ≈ 1.3021, each checked to four
        // decimals.
        Assert.Equal(2 * 5 * 16f / 9f / 10.24f, scale.x, 4);
        Assert.Equal(2 * 5 / 7.68f, scale.y, 4);
    }

    [Fact]
    public void DealGivesEveryCardOnceAndShowsOnlyTheUsers()
    {
        // Starts a medium game directly, then steps frames until the deck reports dealing
        // finished.
        Scenes.levelTransition.Medium();
        Engine.Frame();
        do
        {
            Engine.Frame();
        }
        while (Scenes.deck.IsDistributing());
        HashSet<string> cards = new HashSet<string>();
        List<int> counts = new List<int>();
        foreach (TextMesh seat in Seats())
        {
            List<Card> hand = HandOf(seat);
            // A computer seat whose turn it is may already have opened, so the cards on the table
            // are added back to its count.
            int thrown = seat == BlueSeat() && seat != Scenes.bottom ? CardsOnTable().Count : 0;
            counts.Add(hand.Count + thrown);
            foreach (Card c in hand)
            {
                cards.Add(c.getNumber() + "/" + c.getSuit());
                bool users = seat == Scenes.bottom;
                Assert.Equal(users ? c.getForeground() : c.getBack(), c.GetComponent<SpriteRenderer>().sprite);
                Assert.Equal(!users, c.InputLocked);
            }
        }
        CardsOnTable().ForEach(c => cards.Add(c.getNumber() + "/" + c.getSuit()));
        // 54 cards split 14, 14, 13, 13 over left, top, right and bottom; 54 distinct number/suit
        // keys mean none is dealt twice, and the three computer names differ.
        Assert.Equal(new[] { 14, 14, 13, 13 }, counts);
        Assert.Equal(54, cards.Count);
        Assert.Equal(3, new HashSet<string> { Scenes.left.text, Scenes.top.text, Scenes.right.text }.Count);
    }

    [Fact]
    public void OpeningHoldsTheThreeOfSpades()
    {
        Program.Command("hard");
        // If a computer held the Three of Spades it has already opened; otherwise the user must,
        // and a Four alone does not enable Throw while the Three of Spades does.
        if (CardsOnTable().Count > 0)
        {
            Assert.Contains(CardsOnTable(), IsThreeOfSpades);
            return;
        }
        List<Card> hand = Scenes.player.getAllCards();
        int three = hand.FindIndex(IsThreeOfSpades);
        int other = hand.FindIndex(c => c.getNumber() == Card.CardNumber.Four);
        Program.Command("click " + other);
        Assert.False(Shown(Scenes.throwCards));
        Program.Command("click " + other);
        Program.Command("click " + three);
        Assert.True(Shown(Scenes.throwCards));
    }

    [Fact]
    public void ComputersBeatTheTableOrPassInTurn()
    {
        Program.Command("easy");
        for (int frame = 0; frame < 3000; frame++)
        {
            if (Shown(Scenes.pass))
            {
                Scenes.player.PassClicked();
            }
            // Table state and hand sizes are taken before the frame, so any computer hand that
            // shrank threw during it.
            Card.CardNumber number = Scenes.table.NumberOnTableTop();
            int count = Scenes.table.CountOfTableTopNumber();
            List<int> sizes = new List<TextMesh>(Seats()).ConvertAll(s => HandOf(s).Count);
            Engine.Frame();
            for (int seat = 0; seat < 3; seat++)
            {
                int thrown = sizes[seat] - HandOf(Seats()[seat]).Count;
                if (thrown > 0)
                {
                    Assert.Equal(Seats()[seat], BlueSeat());
                    Assert.Equal(thrown, Scenes.table.CountOfTableTopNumber());
                    // Either the table was empty and this throw leads, or it matches the count
                    // with a higher number.
                    Assert.True(count == 0 || (thrown == count && Scenes.table.NumberOnTableTop() > number));
                }
            }
            if (Scenes.table.CountOfTableTopNumber() == 0)
            {
                Assert.Empty(CardsOnTable());
            }
        }
    }

    [Fact]
    public void UserThrowsALegalSelectionAndHandsTheTurnOn()
    {
        Program.Command("easy");
        while (true)
        {
            List<Card> hand = Scenes.player.getAllCards();
            // Card 0 with a card of another number never enables Throw; card 0 alone may, and then
            // it is thrown; otherwise the user deselects and passes and tries next turn.
            int other = hand.FindIndex(c => c.getNumber() != hand[0].getNumber());
            Program.Command("click 0");
            Program.Command("click " + other);
            Assert.False(Shown(Scenes.throwCards));
            Program.Command("click " + other);
            if (Shown(Scenes.throwCards))
            {
                Card card = hand[0];
                Scenes.player.ThrowClicked();
                Engine.Frame();
                Assert.Contains(card, CardsOnTable());
                Assert.False(Shown(Scenes.pass));
                // The turn goes to the left seat, or to no blue seat when left holds no cards.
                Assert.Equal(HandOf(Scenes.left).Count > 0 ? Scenes.left : null, BlueSeat());
                return;
            }
            Program.Command("click 0");
            Program.Command("pass");
        }
    }

    [Fact]
    public void UserRunGoesOnTheTableByItsLeadingCard()
    {
        Program.Command("easy");
        // The forced Three of Spades is turned off and the table emptied by passing, so the user
        // leads freely.
        Scenes.player.ForceThreeOfSpades = false;
        while (Scenes.table.CountOfTableTopNumber() > 0)
        {
            Scenes.table.Pass();
        }
        // The first five cards are renumbered Four, Two, Three, A, Five and selected in that
        // order; the table still records the run as A with count 5.
        Card.CardNumber[] run = { Card.CardNumber.Four, Card.CardNumber.Two, Card.CardNumber.Three, Card.CardNumber.A, Card.CardNumber.Five };
        for (int i = 0; i < run.Length; i++)
        {
            Scenes.player.getAllCards()[i].setNumber(run[i]);
            Program.Command("click " + i);
        }
        Assert.True(Shown(Scenes.throwCards));
        Scenes.player.ThrowClicked();
        Assert.Equal((Card.CardNumber.A, 5), (Scenes.table.NumberOnTableTop(), Scenes.table.CountOfTableTopNumber()));
    }

    [Fact]
    public void RoundScoresThreeTwoOneZeroAndItsWinnerOpensTheNext()
    {
        Program.Command("medium");
        PlayRound();
        // After one medium round, points go 3, 2, 1, 0 down the points table, totals equal them,
        // and its names are the four seats in some order.
        Assert.Equal(new[] { "3", "2", "1", "0" }, Scenes.roundPoints.ConvertAll(t => t.text));
        Assert.Equal(new[] { "3", "2", "1", "0" }, Scenes.totalPoints.ConvertAll(t => t.text));
        Assert.Equivalent(Array.ConvertAll(Seats(), s => s.text), Scenes.names.ConvertAll(t => t.text), true);

        Scenes.game.NextRound();
        // Frames run until something is thrown or the user may pass; the blue seat then is the
        // first name, the last round's winner.
        while (CardsOnTable().Count == 0 && !Shown(Scenes.pass))
        {
            Engine.Frame();
        }
        Assert.Equal(Scenes.names[0].text, BlueSeat().text);
    }

    [Fact]
    public void GameEndsAtThirtyOneAndCountsOnce()
    {
        Program.Command("hard");
        PlayRound();
        // Rounds go on until the next-round label starts with Won(, which marks the game's end.
        while (!Scenes.nextRound.text.StartsWith("Won("))
        {
            Assert.Null(Program.Command("next"));
            PlayRound();
        }
        int user = Scenes.names.FindIndex(t => t.text == Scenes.bottom.text);
        int userTotal = int.Parse(Scenes.totalPoints[user].text);
        // The end is counted once: one game played, a win only if the user reached 31, and total
        // points equal to the user's total.
        Assert.Equal(1, PlayerPrefs.GetInt(scoresController.KeyGamesPlayed));
        Assert.Equal(userTotal >= 31 ? 1 : 0, PlayerPrefs.GetInt(scoresController.KeyGamesWon));
        Assert.Equal(userTotal, PlayerPrefs.GetInt(scoresController.KeyTotalPoints));

        Program.Command("next");
        Assert.Equal("MainMenu", Engine.SceneName);
    }

    [Fact]
    public void BannerIsCreatedAndLoaded()
    {
        Program.Command("easy");
        BannerView banner = Banner();
        // The banner is 300 by 50 at the top right and has a request.
        Assert.Equal((300, 50, AdPosition.TopRight), (banner.Size.Width, banner.Size.Height, banner.Position));
        Assert.NotNull(banner.Request);
    }

    [Fact]
    public void MenuDestroysTheBannerAndLoadsTheMenu()
    {
        Program.Command("easy");
        BannerView banner = Banner();
        Program.Command("menu");
        Assert.True(banner.Destroyed);
        Assert.Equal("MainMenu", Engine.SceneName);
    }
}
