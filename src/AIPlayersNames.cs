using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Random names for the computer seats. A name never repeats either of the two given before it, so
/// the three seats of one game get three different names.
/// </summary>
public class AIPlayersNames
{
    private static AIPlayersNames instance;

    private string[] names = { "Nikos", "Maria", "Pierre", "Sophie", "John", "Elena", "Kostas", "Anna" };

    private List<string> lastNames = new List<string>();

    public static AIPlayersNames Instance()
    {
        if (instance == null)
        {
            instance = new AIPlayersNames();
        }
        return instance;
    }

    public string GetNextRandomName()
    {
        string name = names[Random.Range(0, names.Length)];
        while (lastNames.Contains(name))
        {
            name = names[Random.Range(0, names.Length)];
        }

        lastNames.Add(name);
        if (lastNames.Count > 2)
        {
            lastNames.RemoveAt(0);
        }
        return name;
    }
}
