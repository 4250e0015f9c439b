// Stand-in for the Unity player: it calls the game's start, runs frames, and reads commands from standard input,
// one a line, each followed by frames until nothing is pending:
//   tap PATH METHOD [ARG] | type PATH [TEXT] | back | show | quit
using System;
using UnityEngine;

static class Program
{
    static void Main()
    {
        PlayerLoop.Reset();
        MgrLoadScene.LoadHomeScene();
        PlayerLoop.RunUntilIdle();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            Run(words, line.Trim());
            PlayerLoop.RunUntilIdle();
        }
    }

    static void Run(string[] words, string line)
    {
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        if ((words[0] == "tap" || words[0] == "type") && target == null)
        {
            Console.WriteLine("No active object at " + (words.Length > 1 ? words[1] : "(no path)"));
            return;
        }
        switch (words[0])
        {
            case "tap" when words.Length > 2:
                target.SendMessage(words[2], words.Length > 3 ? words[3] : null);
                break;
            case "type":
                UIInput input = target.GetComponent<UIInput>();
                if (input == null)
                {
                    Console.WriteLine("No input at " + words[1]);
                    return;
                }
                string rest = line.Substring(line.IndexOf(words[1], StringComparison.Ordinal) + words[1].Length);
                input.value = rest.StartsWith(' ') ? rest.Substring(1) : rest;
                input.UpdateLabel();
                break;
            case "back":
                // Unity's Input has no PressKey method; only this stub's Input offers one.
                Input.PressKey(KeyCode.Escape);
                break;
            case "show":
                Show(GameObject.Find("Home")?.transform, "Home");
                break;
            default:
                Console.WriteLine("Commands: tap PATH METHOD [ARG] | type PATH [TEXT] | back | show | quit");
                break;
        }
    }

    static void Show(Transform t, string path)
    {
        if (t == null || !t.gameObject.activeInHierarchy) return;
        UILabel label = t.GetComponent<UILabel>();
        UIInput input = t.GetComponent<UIInput>();
        UISprite sprite = t.GetComponent<UISprite>();
        string value = input != null ? " [" + input.value + "]" : label != null ? ": " + label.text : sprite != null ? " <" + sprite.spriteName + ">" : "";
        Console.WriteLine(path + value);
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), path + "/" + t.GetChild(i).name);
    }
}
