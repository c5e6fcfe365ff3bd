/*
 * Runs the game from the console in place of the engine's loop. Main loads the first scene, then
 * reads one command per line until end of input or "quit". Command passes each line to MenuCommand
 * or LevelCommand according to the running scene. Each returns a reason for refusing, or acts on
 * the objects that Scenes keeps and returns null; an accepted command is followed by frames until
 * the player can act again. openPanel and shown carry menu state from one command to the next and
 * are cleared whenever a scene change happens during those frames.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. It loads the first scene and, after each typed command, runs
/// frames until the player has something to do, then prints what the screen shows.
/// </summary>
public static class Program
{
    /// <summary>
    /// The menu panel opened last. Open closes it before opening another one, and save is refused
    /// unless it is the name panel.
    /// </summary>
    static AnimationController openPanel;
    /// <summary>
    /// Text for the last menu command's result. It is evaluated only when Screen prints, so it
    /// reads the fields after the frames have run.
    /// </summary>
    static Func<string> shown;
    /// <summary>
    /// Label indexes this by the card number's integer value, so its order must follow
    /// Card.CardNumber.
    /// </summary>
    static string[] numbers = { "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K", "A", "2", "Black Joker", "Red Joker" };
    /// <summary>
    /// Indexed by the suit's integer value. Each symbol is a single char, so suits[i] picks exactly
    /// one.
    /// </summary>
    static string suits = "♣♠♦♥";

    public static void Main()
    {
        // Needed so that the suit symbols print correctly.
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Start();
        Console.WriteLine(Screen());
        string line;
        // Leading and trailing spaces are trimmed, so " quit " also ends the loop.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string refused = Command(line.Trim());
            Console.WriteLine();
            // A refused command prints its reason in place of the screen, and no frames have run.
            Console.WriteLine(refused ?? Screen());
        }
    }

    public static void Start()
    {
        // Must be set before Load, which calls it to build the scene.
        Engine.SceneBuilder = Scenes.Build;
        Engine.Load(Scenes.First);
        // Runs frames so that the first scene's Start methods have run before the first screen
        // prints.
        RunUntilReady();
    }

    /// <summary>
    /// Carries out one command and runs the frames after it. Returns why it doesn't apply, or null.
    /// </summary>
    public static string Command(string line)
    {
        // The count of 2 keeps any spaces inside the argument: "save Anna Maria" gives the word
        // "save" and the argument "Anna Maria".
        string[] words = line.Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        // Any scene other than Level takes the menu commands.
        string refused = Engine.SceneName == "Level" ? LevelCommand(words[0], argument) : MenuCommand(words[0], argument);
        if (refused == null)
        {
            RunUntilReady();
        }
        return refused;
    }

    static void RunUntilReady()
    {
        string scene = Engine.SceneName;
        // At least one frame always runs. SceneFrames is 0 right after a frame that loaded a
        // scene, because Load resets it. Another frame then runs so the new scene's Start methods
        // run before readiness is checked.
        do
        {
            Engine.Frame();
        }
        while (Engine.SceneFrames == 0 || !PlayerCanAct());

        // The old scene's objects are gone, so the panel and text that referred to them must not
        // be used again.
        if (Engine.SceneName != scene)
        {
            openPanel = null;
            shown = null;
        }
    }

    static bool PlayerCanAct()
    {
        if (Engine.SceneName == "MainMenu")
        {
            return true;
        }
        // In a level the player can act only while Pass or Throw shows, or while the points table
        // is shown. In any other scene, such as Splash, frames keep running.
        if (Engine.SceneName == "Level")
        {
            return Scenes.pass.gameObject.activeSelf || Scenes.throwCards.gameObject.activeSelf || Scenes.pointsTable.activeSelf;
        }
        return false;
    }

    static string MenuCommand(string word, string argument)
    {
        // Cleared first, so a command that sets no text (easy, web) prints only the menu line.
        shown = null;
        if (word == "easy")
        {
            Scenes.levelTransition.Easy();
        }
        else if (word == "medium")
        {
            Scenes.levelTransition.Medium();
        }
        else if (word == "hard")
        {
            Scenes.levelTransition.Hard();
        }
        else if (word == "name")
        {
            Open(Scenes.namePanel);
            Scenes.nameControl.Refresh();
            shown = () => "Name: " + Scenes.nameField.text;
        }
        else if (word == "save")
        {
            // openPanel is reset on every scene change, so name must have been typed in this visit
            // to the menu.
            if (openPanel != Scenes.namePanel)
            {
                return "The name panel is not open: type name first.";
            }
            // The argument goes into the field that Scenes wired into nameController as its input,
            // and Save is called after that.
            Scenes.nameField.text = argument;
            Scenes.nameControl.Save();
            shown = () => "Name: " + Scenes.nameField.text + " (saved)";
        }
        else if (word == "scores")
        {
            Open(Scenes.scoresPanel);
            Scenes.scores.Refresh();
            shown = () => "Games played: " + Scenes.gamesPlayed.text + "  Games won: " + Scenes.gamesWon.text + "  Points earned: " + Scenes.pointsEarned.text;
        }
        else if (word == "rules")
        {
            // The argument is checked before Open, so a bad one leaves whichever panel is open as
            // it is.
            if (argument != "en" && argument != "fr" && argument != "el")
            {
                return "rules takes en, fr or el.";
            }
            Open(Scenes.rulesPanel);
            if (argument == "en")
            {
                Scenes.rules.EnglishRules();
            }
            else if (argument == "fr")
            {
                Scenes.rules.FrenchRules();
            }
            else
            {
                Scenes.rules.GreekRules();
            }
            shown = () => Scenes.rulesText.text;
        }
        else if (word == "web")
        {
            Scenes.socialLinks.Web();
        }
        else if (word == "fb")
        {
            Scenes.socialLinks.Fb();
        }
        else
        {
            return "Unknown command: " + word;
        }
        return null;
    }

    /// <summary>
    /// Opening a panel closes the one open before.
    /// </summary>
    static void Open(AnimationController panel)
    {
        // Reopening the panel that is already open only calls Action(true) on it again.
        if (openPanel != null && openPanel != panel)
        {
            openPanel.Action(false);
        }
        panel.Action(true);
        openPanel = panel;
    }

    static string LevelCommand(string word, string argument)
    {
        // The N in "click N" is the position that Screen printed for this same list.
        List<Card> hand = Scenes.player.getAllCards();
        if (word == "click")
        {
            // TryParse fails on an empty or non-numeric argument. With 5 cards in hand, "click 5"
            // is refused and "click 4" is the last one accepted.
            if (!int.TryParse(argument, out int index) || index < 0 || index >= hand.Count)
            {
                return "No card " + argument + " in the hand.";
            }
            Engine.Click(hand[index].gameObject);
        }
        else if (word == "throw")
        {
            // Throw and pass are accepted only while their button shows, just as a player could
            // press only a visible button.
            if (!Scenes.throwCards.gameObject.activeSelf)
            {
                return "Throw is not shown.";
            }
            Scenes.player.ThrowClicked();
        }
        else if (word == "pass")
        {
            if (!Scenes.pass.gameObject.activeSelf)
            {
                return "Pass is not shown.";
            }
            Scenes.player.PassClicked();
        }
        else if (word == "next")
        {
            if (!Scenes.pointsTable.activeSelf)
            {
                return "The points table is not shown.";
            }
            Scenes.game.NextRound();
        }
        else if (word == "menu")
        {
            Scenes.game.GotToMainMenu();
        }
        else
        {
            return "Unknown command: " + word;
        }
        return null;
    }

    public static string Screen()
    {
        if (Engine.SceneName != "Level")
        {
            // The menu screen shows the last command's result, if any, followed by the list of
            // commands.
            return (shown == null ? "" : shown() + "\n")
                + "Main menu: easy, medium, hard, name, save TEXT, scores, rules en|fr|el, web, fb, quit";
        }

        string screen = Seat("Left", Scenes.left) + Seat("Top", Scenes.top) + Seat("Right", Scenes.right) + Seat("Bottom", Scenes.bottom);
        string table = "";
        // Each object with card children adds one group, in the order the objects joined the
        // scene, and groups are joined by " |". Two groups print as "Table: 3♣ 3♠ | 5♦".
        foreach (Transform t in Engine.FindAll<Transform>())
        {
            string group = "";
            for (int i = 0; i < t.childCount; i++)
            {
                Card c = t.GetChild(i).GetComponent<Card>();
                group += c == null ? "" : " " + Label(c);
            }
            table += group == "" ? "" : (table == "" ? "" : " |") + group;
        }
        screen += "Table:" + table + "\nHand:";
        List<Card> hand = Scenes.player.getAllCards();
        for (int i = 0; i < hand.Count; i++)
        {
            // An asterisk marks a selected card.
            screen += "  " + i + ":" + Label(hand[i]) + (hand[i].IsSelected() ? "*" : "");
        }
        screen += "\nButtons:" + (Scenes.pass.gameObject.activeSelf ? " Pass" : "") + (Scenes.throwCards.gameObject.activeSelf ? " Throw" : "") + "\n";

        if (Scenes.pointsTable.activeSelf)
        {
            screen += "Points table (name, round, total):\n";
            // One row for each of the four seats, matching the four Texts in each list that Scenes
            // builds.
            for (int i = 0; i < 4; i++)
            {
                screen += "  " + Scenes.names[i].text.PadRight(10) + Scenes.roundPoints[i].text.PadLeft(3) + Scenes.totalPoints[i].text.PadLeft(5) + "\n";
            }
            screen += Scenes.nextRound.text + "\n";
        }
        return screen + "Commands: click N, throw, pass, next, menu, quit";
    }

    /// <summary>
    /// A seat's name, marked when it shows in blue (on turn), with a computer seat's card count.
    /// </summary>
    static string Seat(string place, TextMesh seat)
    {
        // A seat counts as blue when red and green are 0 and blue is above 0.
        Color c = seat.color;
        // A seat with no CardsAI shows no card count.
        CardsAI ai = seat.GetComponent<CardsAI>();
        return place.PadRight(7) + seat.text.PadRight(12)
            + (ai == null ? "" : ai.getAllCards().Count + " cards")
            + (c.r == 0 && c.g == 0 && c.b > 0 ? "  <- turn" : "") + "\n";
    }

    static string Label(Card c)
    {
        int number = (int)c.getNumber();
        // Numbers from Black_Joker up get no suit symbol. A card with number value 7 and suit
        // value 3 gives numbers[7] + suits[3] = "10♥".
        return numbers[number] + (c.getNumber() >= Card.CardNumber.Black_Joker ? "" : suits[(int)c.getSuit()].ToString());
    }
}
