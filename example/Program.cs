// Does the engine's part for the game on the stand-in Unity engine: starts in the main menu and
// plays the scenes from typed commands, one a line (see the README).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
    /// <summary>
    /// Start runs before anything is read, so scene 0 is built and has had one frame before the
    /// first command. The loop ends when a script calls Application.Quit or the input runs out.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Command(line, Console.Out);
    }

    /// <summary>Registers the scenes, loads the main menu, scene 0, and plays its first frame.</summary>
    public static void Start()
    {
        Scenes.Register();
        Engine.quit = false;
        Engine.Load(0);
        Engine.Step();
    }

    public static void Command(string line, TextWriter output)
    {
        // Runs of spaces count as one, so a blank line gives no words and is skipped.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            switch (words[0])
            {
                // Steps frames of 1/60 s until the time has moved that far; "wait 0.5" runs 30
                // frames.
                case "wait": Engine.Run(Number(words[1])); break;
                case "axis": CrossPlatformInputManager.SetAxis(words[1], Number(words[2])); break;
                // One frame follows the press so that the scripts can read the button while it is
                // down.
                case "press": CrossPlatformInputManager.SetButtonDown(words[1]); Engine.Step(); break;
                // Every word after the target is parsed as an int, so only methods whose
                // parameters are all int can be reached.
                case "click": Click(words[1], words.Skip(2).Select(word => (object)int.Parse(word)).ToArray()); break;
                // The label is the rest of the line, rejoined with single spaces. The frame
                // stepped here is the one whose OnGUI sees it as clicked.
                case "gui": Engine.Click(string.Join(" ", words.Skip(1))); Engine.Step(); break;
                case "show": Show(output); break;
                default: throw new FormatException();
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is MissingMethodException)
        {
            // Missing words, bad numbers and unknown targets end up here, and the next line is
            // read. Any other exception ends the program.
            output.WriteLine("can't read: " + line);
        }
    }

    /// <summary>
    /// The invariant culture keeps "0.5" a half whatever the machine's locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>What a UI Button does: calls a public method on the loaded scene's component of that class, active or not.</summary>
    static void Click(string target, object[] arguments)
    {
        // A target without a dot has no parts[1]. That throws IndexOutOfRangeException, which is
        // reported as unreadable.
        string[] parts = target.Split('.');
        // Objects holds inactive objects too but no prefabs; the first component whose class name
        // matches wins.
        MonoBehaviour component = Engine.Objects.SelectMany(go => go.GetComponents<MonoBehaviour>())
            .FirstOrDefault(c => c.GetType().Name == parts[0]);
        // The overload is picked by the runtime types of the arguments; a missing component also
        // leaves method null.
        MethodInfo method = component?.GetType().GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance, null,
            arguments.Select(argument => argument.GetType()).ToArray(), null);
        if (method == null) throw new MissingMethodException();
        // DoNotWrapExceptions lets an exception from the method arrive as itself, so a
        // FormatException inside it is also reported as "can't read".
        method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
    }

    /// <summary>
    /// Walks up through the parents, so the high score label prints as "Canvas/Score/HighScore".
    /// </summary>
    static string Path(GameObject go) => go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;

    static void Show(TextWriter output)
    {
        output.WriteLine("scene " + Engine.scene);
        foreach (GameObject go in Engine.Objects.Where(go => go.activeInHierarchy))
        {
            // Text and Image are printed only while enabled, TextMesh and Slider always.
            foreach (Text text in go.GetComponents<Text>().Where(text => text.enabled)) output.WriteLine($"{Path(go)}: {text.text}");
            foreach (TextMesh text in go.GetComponents<TextMesh>()) output.WriteLine($"{Path(go)}: {text.text}");
            // "0.##" prints 0.5 as "0.5", 1/3 as "0.33" and 1 as "1".
            foreach (Image image in go.GetComponents<Image>().Where(image => image.enabled))
                output.WriteLine($"{Path(go)}: fill {image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture)}");
            foreach (Slider slider in go.GetComponents<Slider>())
                output.WriteLine($"{Path(go)}: slider {slider.value.ToString("0.##", CultureInfo.InvariantCulture)}");
        }
        // These are the buttons drawn by the last OnGUI, the ones that "gui" can click.
        foreach (string label in Engine.guiLabels) output.WriteLine("button: " + label);
    }
}
