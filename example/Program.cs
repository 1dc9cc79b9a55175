// Plays the host's part, as the engine's player would: runs the scene's frames, fed by commands on
// standard input (see README.md), and keeps the prefs in prefs.txt in the working folder.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // Opening clears the prefs and then loads prefs.txt, so it has to come before any script
        // can read or set a pref.
        PlayerPrefs.Open("prefs.txt");
        // LoadLevel only records the name, and this delegate builds the scene at the end of the
        // next frame, so it must be set first.
        Engine.BuildScene = Scene.Build;
        Application.LoadLevel("main");
        // This first frame builds the scene. Its scripts get Start on the frame after, which is
        // the first frame a "wait" runs.
        Engine.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so doubled spaces still split correctly and a blank line
            // gives no words and no usage message.
            string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if ((words.Length == 3) && (words[0] == "down"))
            {
                // A down runs no frame itself. The press is seen on the next frame a "wait" runs,
                // and the finger stays down until "up".
                Engine.Down(Program.Number(words[1]), Program.Number(words[2]));
            }
            else if ((words.Length == 1) && (words[0] == "up"))
            {
                Engine.Up();
            }
            else if ((words.Length == 2) && (words[0] == "wait"))
            {
                // The frame count is rounded: "wait 1" runs 30 frames and "wait 0.01" runs none.
                Engine.Run(Program.Number(words[1]));
            }
            else if ((words.Length == 2) && (words[0] == "show"))
            {
                Program.Show(GameObject.Find(words[1]), words[1]);
            }
            else if (words.Length != 0)
            {
                Console.WriteLine("commands: down X Y, up, wait SECONDS, show NAME");
            }
        }
    }

    private static float Number(string word)
    {
        // A word that is not a number throws, which ends the loop.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    private static void Show(GameObject obj, string name)
    {
        // Find also finds inactive objects but not prefabs, which are out of the object list, so
        // "show Dog" prints this line.
        if (!obj)
        {
            Console.WriteLine(name + ": no such object");
            return;
        }
        Renderer renderer = obj.renderer;
        TextMesh text = (TextMesh) obj.GetComponent(typeof(TextMesh));
        Console.WriteLine(name + ": position " + obj.transform.position + ", rotation " + obj.transform.eulerAngles
            + ", scale " + obj.transform.localScale + ", active " + obj.activeSelf
            + ", texture " + ((renderer && renderer.material.mainTexture) ? renderer.material.mainTexture.name : "none")
            + ", text " + (text ? text.text : "none"));
    }
}
