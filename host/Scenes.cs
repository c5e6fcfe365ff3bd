/*
 * Builds each scene's objects when Engine calls Build, which Program installs as SceneBuilder.
 * Splash gets only a SceneTransist. MainMenu gets three panels whose controllers are wired to
 * their Texts and field, and Level gets the card prefab, deck data, seats, buttons, points table
 * and a GameController wired to all of them. New and Add create components and set their
 * serialized fields from name and value pairs by reflection. The static fields are overwritten
 * only when their own scene is built, so the fields of the other scene still point at destroyed
 * objects.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code as the editor would have saved them: each object with the
/// components and serialized fields that the scripts read, set by reflection as Unity's loader
/// does. Art is a blank placeholder.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Program loads this scene first. Build gives it only an object holding a SceneTransist.
    /// </summary>
    public const string First = "Splash";

    // MainMenu
    public static LevelTransition levelTransition;
    public static SocialLinks socialLinks;
    /// <summary>
    /// Each panel comes from Panel and has its own Animator. Program's Open switches them on and
    /// off.
    /// </summary>
    public static AnimationController namePanel, scoresPanel, rulesPanel;
    public static nameController nameControl;
    public static InputField nameField;
    public static scoresController scores;
    public static Text gamesPlayed, gamesWon, pointsEarned;
    public static rulesController rules;
    public static Text rulesText;
    public static SpriteRenderer background;

    // Level
    public static GameController game;
    public static Deck deck;
    public static Table table;
    public static Player player;
    public static Button pass, throwCards;
    public static TextMesh left, top, right, bottom;
    public static GameObject pointsTable;
    public static List<Text> names, roundPoints, totalPoints;
    public static Text nextRound;

    public static void Build(string name)
    {
        // A name with no branch builds nothing, so the scene stays empty.
        if (name == First)
        {
            new GameObject().AddComponent<SceneTransist>();
        }
        else if (name == "MainMenu")
        {
            BuildMenu();
        }
        else if (name == "Level")
        {
            BuildLevel();
        }
    }

    static void BuildMenu()
    {
        new GameObject().AddComponent<Camera>();
        Background();
        levelTransition = New<LevelTransition>();
        socialLinks = New<SocialLinks>();

        namePanel = Panel();
        nameField = New<InputField>(namePanel.gameObject);
        nameControl = Add<nameController>(namePanel.gameObject, "input", nameField);

        scoresPanel = Panel();
        gamesPlayed = New<Text>(scoresPanel.gameObject);
        gamesWon = New<Text>(scoresPanel.gameObject);
        pointsEarned = New<Text>(scoresPanel.gameObject);
        scores = Add<scoresController>(scoresPanel.gameObject, "gamesPlayedText", gamesPlayed, "gamesWonText", gamesWon, "pointsEarnedText", pointsEarned);

        rulesPanel = Panel();
        rulesText = New<Text>(rulesPanel.gameObject);
        rules = Add<rulesController>(rulesPanel.gameObject, "rulesText", rulesText);
    }

    /// <summary>
    /// The deck is built first: its Start must run before GameController.Start, as the project's
    /// script order would set.
    /// </summary>
    static void BuildLevel()
    {
        // Prefab takes the object out of the scene so that it never starts or updates. Deck
        // receives it as cardPrefab.
        GameObject cardPrefab = Engine.Prefab(new GameObject());
        cardPrefab.AddComponent<SpriteRenderer>();
        cardPrefab.AddComponent<Card>();
        cardPrefab.AddComponent<CardController>();

        List<Deck.CardMeta> cardsData = new List<Deck.CardMeta>();
        // One entry for each number from Three to Two and each suit from Club to Heart, counted by
        // the enums' integer values; the two jokers are added after the loops.
        for (Card.CardNumber number = Card.CardNumber.Three; number <= Card.CardNumber.Two; number++)
        {
            for (Card.CardSuit suit = Card.CardSuit.Club; suit <= Card.CardSuit.Heart; suit++)
            {
                cardsData.Add(new Deck.CardMeta { number = number, suit = suit, image = new Sprite(1, 1.45f) });
            }
        }
        // Each joker is given a suit, but Label prints no suit for a joker.
        cardsData.Add(new Deck.CardMeta { number = Card.CardNumber.Black_Joker, suit = Card.CardSuit.Spade, image = new Sprite(1, 1.45f) });
        cardsData.Add(new Deck.CardMeta { number = Card.CardNumber.Red_Joker, suit = Card.CardSuit.Heart, image = new Sprite(1, 1.45f) });
        deck = New<Deck>(null, "cardPrefab", cardPrefab, "cardBackground", new Sprite(1, 1.45f), "cardsData", cardsData);

        table = New<Table>();
        left = New<TextMesh>();
        top = New<TextMesh>();
        right = New<TextMesh>();
        bottom = New<TextMesh>();
        pass = New<Button>();
        throwCards = New<Button>();
        // The bottom TextMesh is the player's myNameText and also GameController's
        // bottomPlayerName, so both write to the same object.
        player = New<Player>(null, "myNameText", bottom, "pass", pass, "throwCards", throwCards);

        // Program treats the table as shown when this object's activeSelf is true. Its rows are
        // read by index i from the three lists filled below.
        pointsTable = new GameObject();
        names = new List<Text>();
        roundPoints = new List<Text>();
        totalPoints = new List<Text>();
        for (int i = 0; i < 4; i++)
        {
            names.Add(New<Text>(pointsTable));
            roundPoints.Add(New<Text>(pointsTable));
            totalPoints.Add(New<Text>(pointsTable));
        }
        nextRound = New<Text>(pointsTable);
        // Screen prints this text under the points table.
        nextRound.text = "Next round";

        // GameController sits on the camera's object.
        GameObject camera = new GameObject();
        camera.AddComponent<Camera>();
        game = Add<GameController>(camera, "leftPlayerName", left, "rightPlayerName", right, "topPlayerName", top,
            "bottomPlayerName", bottom, "player", player, "table", table, "deck", deck, "pointsTable", pointsTable,
            "playerNamesText", names, "roundPointsText", roundPoints, "totalPointsText", totalPoints, "nextRoundText", nextRound);
        Background();
    }

    static void Background()
    {
        background = new GameObject().AddComponent<SpriteRenderer>();
        background.sprite = new Sprite(10.24f, 7.68f);
        background.gameObject.AddComponent<FitToScreen>();
    }

    static AnimationController Panel()
    {
        GameObject panel = new GameObject();
        // The panel's own Animator is passed as the controller's animator field.
        return Add<AnimationController>(panel, "animator", panel.AddComponent<Animator>());
    }

    /// <summary>
    /// A new object holding T, a child of parent when one is given, with the named fields set.
    /// </summary>
    static T New<T>(GameObject parent = null, params object[] fields) where T : Component
    {
        GameObject go = new GameObject();
        if (parent != null)
        {
            // Setting the parent keeps the child's world position.
            go.transform.parent = parent.transform;
        }
        return Add<T>(go, fields);
    }

    static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        T component = go.AddComponent<T>();
        // The fields must come as pairs: a name followed by its value.
        for (int i = 0; i < fields.Length; i += 2)
        {
            // Public or private fields declared on T are found, but private fields of a base class
            // are not. A wrong name makes GetField return null, and the call then throws a
            // NullReferenceException.
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        }
        return component;
    }
}
