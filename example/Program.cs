/*
 * Runs the scene from console input: each line names an optional frame count and the keys to hold,
 * Engine.Frames plays them, and the object tree is printed with positions, materials, text,
 * particle counts and speeds. The loop stops at end of input or once the game has called
 * Application.Quit.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start program, playing the engine's part: it builds the scene, runs the frames typed on each
/// line and prints what a renderer would show.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scene.Build();
        Console.WriteLine("Type a line: a frame count (1 if left out), then the keys held, e.g. \"50 UpArrow\". An empty line runs one frame.");
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int count = 1;
            if (words.Length > 0 && int.TryParse(words[0], out count))
            {
                words = words.Skip(1).ToArray();
            }
            else
            {
                // TryParse leaves 0 in count when the first word is not a number, so the default
                // is set again here: "UpArrow" alone runs one frame.
                count = 1;
            }

            // One word that is no KeyCode name rejects the whole line before any frame runs; names
            // are matched with their case, so "uparrow" is refused.
            string unknown = words.FirstOrDefault(word => !Enum.TryParse(word, out KeyCode _));
            if (unknown != null)
            {
                Console.WriteLine("No key " + unknown + "; the keys are " + string.Join(" ", Enum.GetNames<KeyCode>()));
                continue;
            }

            Engine.Frames(count, words.Select(Enum.Parse<KeyCode>).ToArray());
            Console.WriteLine("--- after " + count + " frame(s), time " + Time.time.ToString("F2") + " s");
            foreach (GameObject root in Engine.Objects.Where(o => o.transform.parent == null))
            {
                Print(root, "");
            }
        }
        if (Engine.HasQuit)
        {
            Console.WriteLine("The game quit.");
        }
    }

    private static void Print(GameObject o, string indent)
    {
        // activeSelf rather than activeInHierarchy: Speed under a hidden InCarGUI still prints
        // "on".
        StringBuilder line = new StringBuilder(indent + o.name + (o.activeSelf ? " on" : " off"));
        line.Append(" at " + o.transform.position + " angles " + o.transform.localEulerAngles);
        if (o.GetComponent<Renderer>() is Renderer renderer)
        {
            line.Append(" materials " + string.Join(", ", renderer.materials.Select(m => m.name)));
        }
        if (o.GetComponent<Text>() is Text text)
        {
            line.Append(" text \"" + text.text + "\"");
        }
        if (o.GetComponent<ParticleSystem>() is ParticleSystem particles)
        {
            line.Append(" particles " + particles.particleCount);
        }
        if (o.GetComponent<Rigidbody>() is Rigidbody body)
        {
            // Velocity in units per second, read as m/s, times 3.6 gives km/h: 5 m/s prints 18.0
            // km/h.
            line.Append(" speed " + (body.velocity.magnitude * 3.6f).ToString("F1") + " km/h");
        }
        Console.WriteLine(line);
        foreach (GameObject child in Engine.Objects.Where(c => c.transform.parent == o.transform))
        {
            Print(child, indent + "  ");
        }
    }
}
