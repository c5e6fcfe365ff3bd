/*
 * Checks the rules objects without a playing scene: selecting a card by click, the table's count
 * of thrown cards and how it clears after passes, and how the easy, medium and hard computer
 * players pick a move. xUnit builds a new instance for each test, so the constructor reloads the
 * empty scene every time. Helpers build cards and players on fresh game objects. Parallel runs are
 * off for the whole assembly because the engine's scene, frames and PlayerPrefs are static and
 * shared by every test.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The rules the jobs rest on, without a scene: cards, the table and the three computer players.
/// </summary>
public class RulesTests
{
    public RulesTests()
    {
        // The builder is set before the load so that "Empty" is built by Scenes.Build.
        Engine.SceneBuilder = Scenes.Build;
        Engine.Load("Empty");
    }

    static Card NewCard(Card.CardNumber number, Card.CardSuit suit = Card.CardSuit.Club)
    {
        GameObject go = new GameObject();
        go.AddComponent<SpriteRenderer>();
        Card card = go.AddComponent<Card>();
        card.setNumber(number);
        card.setSuit(suit);
        return card;
    }

    /// <summary>
    /// A started computer player holding the given numbers, suits taken in turn.
    /// </summary>
    static T Hand<T>(params Card.CardNumber[] numbers) where T : CardsAI
    {
        T ai = new GameObject().AddComponent<T>();
        // One frame runs before any card is added, so the player has started when AddCard is
        // called.
        Engine.Frame();
        for (int i = 0; i < numbers.Length; i++)
        {
            // Suits rotate with the index: a five-card hand gets enum suits 0, 1, 2, 3, 0, so up
            // to four equal numbers never share a suit.
            ai.AddCard(NewCard(numbers[i], (Card.CardSuit)(i % 4)));
        }
        return ai;
    }

    static List<Card.CardNumber> Numbers(List<Card> cards)
    {
        return cards.ConvertAll(c => c.getNumber());
    }

    [Fact]
    public void DisplayScaleIsOne()
    {
        Assert.Equal(1, DeviceDisplay.scaleFactor);
    }

    [Fact]
    public void ThreeNamesInARowDiffer()
    {
        // Names are random, so fifty draws of three in a row must each be pairwise distinct; the
        // failure message joins the three.
        for (int i = 0; i < 50; i++)
        {
            string a = AIPlayersNames.Instance().GetNextRandomName(), b = AIPlayersNames.Instance().GetNextRandomName(), c = AIPlayersNames.Instance().GetNextRandomName();
            Assert.True(a != b && b != c && a != c, a + b + c);
        }
    }

    [Fact]
    public void ClickRaisesAndLowersAnUnlockedCard()
    {
        Card card = NewCard(Card.CardNumber.Five);
        // The frame starts the card before it is clicked; selecting raises it to y 0.2 and a
        // second click lowers it to 0.
        Engine.Frame();
        Engine.Click(card.gameObject);
        Assert.True(card.IsSelected());
        Assert.Equal(0.2f, card.transform.position.y, 3);
        Engine.Click(card.gameObject);
        Assert.False(card.IsSelected());
        Assert.Equal(0f, card.transform.position.y, 3);

        card.InputLocked = true;
        Engine.Click(card.gameObject);
        Assert.False(card.IsSelected());
    }

    [Fact]
    public void TableCountsThrowsAndClearsAfterThreePasses()
    {
        Table table = new GameObject().AddComponent<Table>();
        Card five = NewCard(Card.CardNumber.Five), fiveToo = NewCard(Card.CardNumber.Five), king = NewCard(Card.CardNumber.King);
        Engine.Frame();
        // A top below Three stands for an empty table.
        Assert.True(table.NumberOnTableTop() < Card.CardNumber.Three);

        table.ThrowCards(new List<Card> { five, fiveToo });
        Assert.Equal(2, table.CountOfTableTopNumber());
        Assert.Equal(Card.CardNumber.Five, table.NumberOnTableTop());
        Assert.Same(five.transform.parent, fiveToo.transform.parent);

        // An empty throw counts as a pass: with the next Pass that makes two, then the king resets
        // the count of passes, and two passes after it still leave the king on top.
        table.ThrowCards(new List<Card>());
        table.Pass();
        table.ThrowCards(new List<Card> { king });
        table.Pass();
        table.Pass();
        Assert.Equal(1, table.CountOfTableTopNumber());

        // This empty throw is the third pass after the king, so the table clears, its number drops
        // below Three and the king's object is gone.
        table.ThrowCards(new List<Card>());
        Assert.Equal(0, table.CountOfTableTopNumber());
        Assert.True(table.NumberOnTableTop() < Card.CardNumber.Three);
        Assert.DoesNotContain(king.gameObject, Engine.FindAll<Card>().ConvertAll(c => c.gameObject));
    }

    [Fact]
    public void EasyPlaysItsHighestBeatingGroup()
    {
        EasyCardsAI ai = Hand<EasyCardsAI>(Card.CardNumber.Six, Card.CardNumber.Six, Card.CardNumber.Nine, Card.CardNumber.Nine, Card.CardNumber.Jack);
        // Against two Fives the easy player takes its highest beating pair, Nine-Nine, and removes
        // it, leaving Six, Six, Jack.
        List<Card> move = ai.GetNextMove(Card.CardNumber.Five, 2);
        Assert.Equal(new[] { Card.CardNumber.Nine, Card.CardNumber.Nine }, Numbers(move));
        Assert.DoesNotContain(move[0], ai.getAllCards());
        Assert.Equal(3, ai.getAllCards().Count);

        // No group of four exists and Six-Six does not beat Six-Six; with a count of 0 it leads,
        // and plays Jack, the highest of what is left.
        Assert.Empty(ai.GetNextMove(Card.CardNumber.Three, 4));
        Assert.Empty(ai.GetNextMove(Card.CardNumber.Six, 2));
        Assert.Equal(new[] { Card.CardNumber.Jack }, Numbers(ai.GetNextMove(Card.CardNumber.Six, 0)));
    }

    [Fact]
    public void MediumAndHardPlayTheirLowestBeatingGroup()
    {
        foreach (CardsAI ai in new CardsAI[] {
            Hand<MediumCardsAI>(Card.CardNumber.Six, Card.CardNumber.Six, Card.CardNumber.Nine, Card.CardNumber.Nine, Card.CardNumber.Jack),
            Hand<HardCardsAI>(Card.CardNumber.Six, Card.CardNumber.Six, Card.CardNumber.Nine, Card.CardNumber.Nine, Card.CardNumber.Jack) })
        {
            // The lowest beating pair is Six-Six; an equal pair of Nines is not beaten, and when
            // leading with count 0 they play the Nines before the Jack.
            List<Card> move = ai.GetNextMove(Card.CardNumber.Five, 2);
            Assert.Equal(new[] { Card.CardNumber.Six, Card.CardNumber.Six }, Numbers(move));
            Assert.DoesNotContain(move[1], ai.getAllCards());
            Assert.Empty(ai.GetNextMove(Card.CardNumber.Nine, 2));
            Assert.Equal(new[] { Card.CardNumber.Nine, Card.CardNumber.Nine }, Numbers(ai.GetNextMove(Card.CardNumber.Three, 0)));
        }
    }

    [Fact]
    public void HardLeadsWithARunButNeverThroughAJoker()
    {
        HardCardsAI ai = Hand<HardCardsAI>(Card.CardNumber.King, Card.CardNumber.A, Card.CardNumber.Two, Card.CardNumber.Three, Card.CardNumber.Four, Card.CardNumber.Five, Card.CardNumber.King);
        // Hard leads with the five-card run from A to Five and keeps both Kings.
        Assert.Equal(new[] { Card.CardNumber.A, Card.CardNumber.Two, Card.CardNumber.Three, Card.CardNumber.Four, Card.CardNumber.Five }, Numbers(ai.GetNextMove(Card.CardNumber.Three, 0)));
        Assert.Equal(2, ai.getAllCards().Count);

        ai = Hand<HardCardsAI>(Card.CardNumber.Queen, Card.CardNumber.King, Card.CardNumber.A, Card.CardNumber.Two, Card.CardNumber.Black_Joker, Card.CardNumber.Eight, Card.CardNumber.Eight);
        // The run here would have to pass through the Black Joker, so hard leads the pair of
        // Eights instead.
        Assert.Equal(new[] { Card.CardNumber.Eight, Card.CardNumber.Eight }, Numbers(ai.GetNextMove(Card.CardNumber.Three, 0)));
    }

    [Fact]
    public void EveryOpeningHoldsTheThreeOfSpades()
    {
        // Thirty rounds with fresh, empty players of each level; the opening must hold the Three
        // of Spades and only Threes, so the Nine of Spades is never added to it.
        for (int i = 0; i < 30; i++)
        {
            foreach (CardsAI ai in new CardsAI[] { Hand<EasyCardsAI>(), Hand<MediumCardsAI>(), Hand<HardCardsAI>() })
            {
                ai.AddCard(NewCard(Card.CardNumber.Three, Card.CardSuit.Heart));
                ai.AddCard(NewCard(Card.CardNumber.Nine, Card.CardSuit.Spade));
                ai.AddCard(NewCard(Card.CardNumber.Three, Card.CardSuit.Club));
                ai.AddCard(NewCard(Card.CardNumber.Three, Card.CardSuit.Spade));
                List<Card> opening = ai.ThrowThreeOfSpades();
                Assert.Contains(opening, c => c.getNumber() == Card.CardNumber.Three && c.getSuit() == Card.CardSuit.Spade);
                Assert.All(opening, c => Assert.Equal(Card.CardNumber.Three, c.getNumber()));
            }
        }
    }
}
