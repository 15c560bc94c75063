/*
 * Drives the game from standard input. It registers the scene builders and loads the Lobby. It
 * then reads one command a line and advances the engine in fixed frames of 1/60 s. The click and
 * point commands find their target through Find, which searches Engine.Objects for an active
 * object of that exact name that holds the wanted component. Reading stops at end of input or once
 * Engine.Quitted is set, and the engine is quit here only if it has not quit already.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Starts the game in the Lobby and runs frames on commands typed one a line.
public static class Program
{
    const float FrameLength = 1 / 60f;

    public static void Main()
    {
        Scenes.Register();
        Engine.Load("Lobby");
        string line;
        while (!Engine.Quitted && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // The repeat count is the second word for frames and the third word for the other
            // commands, and it is 1 when that word is missing or not a number. So frames 5 runs
            // five frames, key <name> 3 runs three, and key <name> alone runs one. Zero or a
            // negative count runs no frame at all.
            int count = int.TryParse(words.ElementAtOrDefault(words[0] == "frames" ? 1 : 2), out int n) ? n : 1;
            switch (words[0])
            {
                case "frames":
                    for (int i = 0; i < count && !Engine.Quitted; i++) Engine.Frame(FrameLength);
                    break;
                // A key name that is not a KeyCode fails this guard and falls through to the
                // unknown-command message.
                case "key" when Enum.TryParse(words.ElementAtOrDefault(1), out KeyCode key):
                    // The third argument is true only on the first of the repeated frames.
                    for (int i = 0; i < count && !Engine.Quitted; i++) Engine.Frame(FrameLength, key, i == 0);
                    break;
                case "click":
                    var button = Find<Button>(words.ElementAtOrDefault(1));
                    if (button == null) { Console.WriteLine("no button " + words.ElementAtOrDefault(1)); break; }
                    string scene = Engine.Scene;
                    button.onClick.Invoke();
                    Engine.Frame(FrameLength);
                    // A scene that has just loaded starts on its first frame.
                    if (Engine.Scene != scene && !Engine.Quitted) Engine.Frame(FrameLength);
                    break;
                case "point":
                    var item = Find<Item>(words.ElementAtOrDefault(1));
                    if (item == null) { Console.WriteLine("no row " + words.ElementAtOrDefault(1)); break; }
                    // Sets the info text at once, and no frame is run afterwards.
                    Manager<StateManager>.Instance.SetInfoText(item);
                    break;
                case "look":
                    Look();
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
        if (!Engine.Quitted) Engine.Quit();
        Console.WriteLine("quit");
    }

    /// <summary>
    /// Gives default, null for these component types, when no active object of that name holds a T.
    /// </summary>
    static T Find<T>(string name) =>
        Engine.Objects.Where(go => go.activeInHierarchy && go.name == name).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);

    // Prints what the screen shows.
    static void Look()
    {
        Console.WriteLine("[" + Engine.Scene + "]");
        foreach (GameObject go in Engine.Objects.Where(go => go.activeInHierarchy))
        {
            // Empty texts and texts on the direct children of an Item row are left out.
            if (go.GetComponent<Text>() is Text text && text.text != "" && go.transform.parent?.GetComponent<Item>() == null) Console.WriteLine($"  text {go.name}: {text.text}");
            if (go.GetComponent<Image>() is Image image)
                Console.WriteLine($"  image {go.name}" + (image.sprite ? " " + image.sprite.name : "") + (image.fillAmount < 1 ? $" fill {image.fillAmount:0.##}" : "") + (image.color.a < 1 ? $" alpha {image.color.a:0.##}" : ""));
            if (go.GetComponent<Button>() != null)
                Console.WriteLine($"  button {go.name}" + string.Concat(Engine.Objects.Where(c => c.transform.parent == go.transform).Select(c => " " + c.GetComponent<Text>()?.text)));
            if (go.GetComponent<PlayerController>() != null) Console.WriteLine($"  ship {go.transform.position} rotation.z {go.transform.rotation.z:0.###}");
            if (go.tag == "Item" || go.tag == "Enemy" || go.GetComponent<BodyShopCollision>() != null || go.GetComponent<MapShipController>() != null)
                Console.WriteLine($"  {go.name} at {go.transform.position}");
        }
    }
}
