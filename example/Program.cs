// Starts the game: builds the scene, then for each command read from standard input, one a line,
// runs one frame and then the command:
//   down PATH X Y   finger down on the object at PATH at screen point X Y
//   move X Y        the finger moves there
//   up PATH         the finger lifts
//   click PATH      a tap on the object at PATH
//   wait SECONDS    the game runs on
// At the end of input it prints each active Text, by path, with its text.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        GameScene.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Engine.Frame();
            switch (words[0])
            {
                case "down": Engine.PointerDown(GameObject.Find(words[1]), Number(words[2]), Number(words[3])); break;
                case "move": Engine.PointerMove(Number(words[1]), Number(words[2])); break;
                case "up": Engine.PointerUp(GameObject.Find(words[1])); break;
                case "click": Engine.Click(GameObject.Find(words[1])); break;
                case "wait": Engine.Run(Number(words[1])); break;
                default: Console.Error.WriteLine("Unknown command: " + line); break;
            }
        }
        Console.WriteLine("Screen:");
        foreach (GameObject go in Engine.Objects)
        {
            Text text = go.GetComponent<Text>();
            if (text != null && go.activeInHierarchy) Console.WriteLine(PathOf(go) + ": " + text.text);
        }
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static string PathOf(GameObject go)
    {
        Transform parent = go.transform.parent;
        return parent == null ? go.name : PathOf(parent.gameObject) + "/" + go.name;
    }
}
