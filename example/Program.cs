// Does Unity's part for the scripts in src/: each typed command stands for what Unity's EventSystem, a
// Button's OnClick, PlayerInput or physics would send; then a frame runs and the screen is printed.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Builders must be registered before the load; LoadScene only records the name, and the frame
// inside Show loads the title scene and runs its first frame before printing.
Scenes.Register();
SceneManager.LoadScene("TitleScene");
Show();

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    // n is the second word as a number, or -1 when it is missing or not a number, which At turns
    // into null; "hover 2" gives n = 2 and tile 2, while "rest" gives -1.
    int n = words.Length > 1 && int.TryParse(words[1], out int number) ? number : -1;
    var pointer = new PointerEventData { position = Mouse.current.position.ReadValue() };
    UIFarmingMap tile = At(Scenes.Tiles, n);
    // target stays null when a command has nothing to act on; a field left over from an earlier
    // scene holds a destroyed object, which also compares equal to null.
    Component target = null;
    Action click = null;
    switch (words[0])
    {
        case "start": target = Scenes.Title; click = () => Scenes.Title.OnGameStart(); break;
        case "map": target = Scenes.MapButton; click = () => Scenes.MapButton.OnPointerClick(pointer); break;
        case "hover": target = tile; click = () => tile.OnPointerEnter(pointer); break;
        case "leave": target = tile; click = () => tile.OnPointerExit(pointer); break;
        // The tile is only the target here: ExploreSelect gets n itself, so an index with no tile
        // is refused before it reaches GameManager.
        case "explore": target = tile; click = () => Scenes.Game.ExploreSelect(n); break;
        case "quiz": target = tile; click = () => tile.ONQuiz(); break;
        case "rest": target = Scenes.Game; click = () => Scenes.Game.Healing(); break;
        // RetryButton and ExitButton are GameObjects, so their transforms serve as the Component
        // to check; before MainGame is built they are null and the command is refused.
        case "retry": target = Scenes.RetryButton?.transform; click = () => Scenes.Quiz.retry(); break;
        case "exit": target = Scenes.ExitButton?.transform; click = () => Scenes.Quiz.Exit(); break;
        case "near": target = Scenes.Player; click = () => Scenes.Player.SendMessage("OnTriggerEnter", Scenes.Entity); break;
        case "far": target = Scenes.Player; click = () => Scenes.Player.SendMessage("OnTriggerExit", Scenes.Entity); break;
        case "press": target = Scenes.Player; click = () => Scenes.Player.SendMessage("OnButton"); break;
        case "answer":
            var option = At(Scenes.Quiz?.options, n)?.GetComponent<AnswerScript>();
            target = option;
            click = () => option.Answer();
            break;
        case "drag":
            var icon = At(Scenes.Masks, n);
            // The target is the icon's Image, so an icon whose Image is disabled counts as off
            // screen and cannot be dragged.
            target = icon?.GetComponent<Image>();
            click = () => Scenes.DropOnMaskSlot(icon, pointer);
            break;
        // Any other word count falls through to the unknown-command branch; moving the pointer
        // clicks nothing and skips the on-screen check.
        case "mouse" when words.Length == 3:
            Mouse.current.position.value = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
            Show();
            continue;
        default:
            Console.WriteLine("Unknown command: " + line);
            continue;
    }
    // A click reaches only what is on screen.
    if (target == null || !target.gameObject.activeInHierarchy || (target is Behaviour behaviour && !behaviour.enabled))
    {
        Console.WriteLine("Nothing there to " + words[0] + ".");
        continue;
    }
    click();
    Show();
}

/// <summary>
/// Item n of what the loaded scene holds, or null when there is none.
/// </summary>
static T At<T>(T[] items, int n) where T : class => items != null && n >= 0 && n < items.Length ? items[n] : null;

static void Show()
{
    // The frame comes first so that Update calls redraw and a load asked for by the last click
    // takes place; the scene printed is then the new one.
    Scenes.Frame();
    Console.WriteLine("== " + SceneManager.GetActiveScene().name);
    foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects())
    {
        Print(root, 0);
    }
}

/// <summary>
/// Prints every active object's text or shown sprite, and where an information board is.
/// </summary>
static void Print(GameObject gameObject, int depth)
{
    // An inactive object hides its whole subtree, as activeInHierarchy does.
    if (!gameObject.activeSelf)
    {
        return;
    }
    var text = gameObject.GetComponent<TMP_Text>();
    var image = gameObject.GetComponent<Image>();
    // A SpriteRenderer's sprite comes before an Image's, and a disabled Image shows nothing; on
    // the next line, text wins over either.
    Sprite sprite = gameObject.GetComponent<SpriteRenderer>()?.sprite ?? (image != null && image.enabled ? image.sprite : null);
    string shown = text != null ? text.text : sprite != null ? "[" + sprite.name + "]" : null;
    // An information board prints its position in place of any text or sprite; its children still
    // print below it.
    if (gameObject.GetComponent<InformationBoard>() != null)
    {
        shown = "at " + gameObject.transform.position;
    }
    if (shown != null)
    {
        Console.WriteLine(new string(' ', depth * 2) + gameObject.name + ": " + shown);
    }
    for (int i = 0; i < gameObject.transform.childCount; i++)
    {
        Print(gameObject.transform.GetChild(i).gameObject, depth + 1);
    }
}
