// Does Unity's part for the scripts in src/: builds in code the objects each scene holds, with the
// inspector values the scripts read. Art is a blank placeholder Sprite with a name.
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Static fields hold the objects of the last built scene for Program and the tests. A builder
/// replaces only its own fields, so after a load the rest point at destroyed objects, which compare
/// equal to null: Title once MainGame is loaded, Game and the others once TitleScene is.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// One name per tile, by map index, so GameManager.MAP_COUNT cannot exceed these five.
    /// </summary>
    public static readonly string[] MapNames = { "Hospital", "School", "Market", "Station", "Factory" };

    public static StartTitle Title;
    public static GameManager Game;
    public static StatusUI Status;
    public static MapBoutton MapButton;
    public static UIFarmingMap[] Tiles;
    public static MaskDrag[] Masks;
    public static MaskDrop MaskSlot;
    public static QuizManager Quiz;
    public static GameObject RetryButton;
    public static GameObject ExitButton;
    public static Player_Interaction Player;
    public static Collider Entity;

    public static void Register()
    {
        SceneManager.Register("TitleScene", BuildTitleScene);
        SceneManager.Register("MainGame", BuildMainGame);
    }

    /// <summary>
    /// Runs a frame, and the new scene's first frame when it loaded one.
    /// </summary>
    public static void Frame()
    {
        // RunFrame returns true after building a new scene, whose objects missed that frame's
        // Start and Update passes; the second run gives them Start and a first Update.
        if (SceneManager.RunFrame())
        {
            SceneManager.RunFrame();
        }
    }

    /// <summary>
    /// What the EventSystem sends when a mask icon is dragged onto the mask slot.
    /// </summary>
    public static void DropOnMaskSlot(MaskDrag icon, PointerEventData pointer)
    {
        // pointerDrag is set before any handler runs so the slot can tell which icon was dropped;
        // the calls follow the EventSystem's begin, drag, drop, end order.
        pointer.pointerDrag = icon.gameObject;
        icon.OnBeginDrag(pointer);
        icon.OnDrag(pointer);
        MaskSlot.OnDrop(pointer);
        icon.OnEndDrag(pointer);
    }

    static void BuildTitleScene()
    {
        Title = Text("StartButton", null, "Game Start").gameObject.AddComponent<StartTitle>();
    }

    static void BuildMainGame()
    {
        var board = UI("InformationBoard", null);
        var information = board.AddComponent<InformationBoard>();
        information.title = Text("Title", board, "");
        information.dangerPercent = Text("Danger", board, "");
        information.suppliePercent = Text("Success", board, "");
        information.supplierCount = Text("Reward", board, "");
        information.description = Text("Description", board, "");
        information.supplierImgae = Picture("SupplyImage", board, null);
        // The prefab is an asset, never shown itself.
        board.SetActive(false);

        // AddComponent runs Awake at once, while the rest of the scene is unbuilt and the fields
        // set below are still empty; Start comes only in the frame after the whole build.
        Game = new GameObject("GameManager").AddComponent<GameManager>();
        var pool = new GameObject("ObjectPoolManager").AddComponent<ObjectPoolManager>();
        // One pool entry, the board prefab with Count 1; the pool test finds one copy of it among
        // the roots once the scene has loaded.
        Set(pool, "pools", new List<pool> { new pool { prefab = board, Count = 1 } });

        // Set finds fields by name, so these strings must match the private field names exactly as
        // the scripts spell them.
        Status = UI("StatusUI", null).AddComponent<StatusUI>();
        Set(Status, "healthLevelText", Text("Health", Status.gameObject, ""));
        Set(Status, "steminaText", Text("Stamina", Status.gameObject, ""));
        Set(Status, "dayText", Text("Day", Status.gameObject, ""));
        Set(Status, "suppliesText", Text("Supplies", Status.gameObject, ""));

        var panel = UI("ExplorationPanel", null);
        Tiles = new UIFarmingMap[GameManager.MAP_COUNT];
        for (int i = 0; i < Tiles.Length; i++)
        {
            Tiles[i] = Text("Tile" + i, panel, MapNames[i]).gameObject.AddComponent<UIFarmingMap>();
            // Each tile gets its own model with its index, name, description and a named supply
            // sprite, which the tooltip test expects to see on the board.
            Tiles[i].farmingMapData = new UIFarmingMapModel
            {
                MapIndex = i,
                MapName = MapNames[i],
                Description = "Supplies left behind in the " + MapNames[i].ToLower(),
                suppliesprite = new Sprite { name = MapNames[i] + "Supplies" }
            };
            Tiles[i].informationBoardPrefab = board;
        }
        panel.AddComponent<ExplorationPanel>().maps = Tiles;
        panel.SetActive(false);

        // The map button is no UI object: it shows through a SpriteRenderer whose sprite swaps
        // between MapClose and MapOpen, and closeSprite is that same starting Sprite.
        MapButton = new GameObject("MapButton").AddComponent<MapBoutton>();
        var mapSprite = MapButton.gameObject.AddComponent<SpriteRenderer>();
        mapSprite.sprite = new Sprite { name = "MapClose" };
        Set(MapButton, "explorationPanel", panel);
        Set(MapButton, "closeSprite", mapSprite.sprite);
        Set(MapButton, "openSprite", new Sprite { name = "MapOpen" });
        Set(MapButton, "currentSprite", mapSprite);

        var inventory = UI("Inventory", null);
        Masks = new MaskDrag[GameManager.MASK_COUNT];
        var maskSprites = new Sprite[GameManager.MASK_COUNT];
        for (int i = 0; i < Masks.Length; i++)
        {
            maskSprites[i] = new Sprite { name = "Mask" + i };
            // Each icon sits in its own slot under Inventory, and maskSprites[k] is mask k's
            // sprite; the array goes to the slot as useMaskImageSet, so dropping mask 4 shows
            // Mask4.
            Masks[i] = Picture("Mask" + i, UI("Slot" + i, inventory), maskSprites[i]).gameObject.AddComponent<MaskDrag>();
        }
        MaskSlot = Picture("MaskSlot", null, new Sprite { name = "Idle" }).gameObject.AddComponent<MaskDrop>();
        // Idle is the slot's own starting sprite, which it shows again when a day resets.
        Set(MaskSlot, "Idle", MaskSlot.GetComponent<Image>().sprite);
        Set(MaskSlot, "useMaskImageSet", maskSprites);

        var observer = new GameObject("Observer").AddComponent<Observer>();
        observer.GameObjects = new GameObject[Tiles.Length + 1];
        observer.GameObjects[0] = MaskSlot.gameObject;
        for (int i = 0; i < Tiles.Length; i++)
        {
            observer.GameObjects[i + 1] = Tiles[i].gameObject;
        }

        var background = UI("QuizBG", null);
        var quizPanel = UI("QuizPanel", background);
        var goPanel = UI("GoPanel", background);
        Quiz = background.AddComponent<QuizManager>();
        Quiz.Quizpanel = quizPanel;
        Quiz.GoPanel = goPanel;
        Quiz.BackGround = background;
        Quiz.QuestionTxt = Text("Question", quizPanel, "");
        Quiz.ScoreTxt = Text("Score", goPanel, "");
        // Retry and Exit are plain text objects with no handler; Program checks them for
        // visibility and calls QuizManager itself.
        RetryButton = Text("Retry", goPanel, "Retry").gameObject;
        ExitButton = Text("Exit", goPanel, "Exit").gameObject;
        Quiz.options = new GameObject[4];
        for (int k = 0; k < Quiz.options.Length; k++)
        {
            Quiz.options[k] = UI("Option" + k, quizPanel);
            Quiz.options[k].AddComponent<AnswerScript>().quizManager = Quiz;
            Text("Answer" + k, Quiz.options[k], "");
        }
        Quiz.QnA = new List<QuestionsAndAnswers>();
        for (int i = 0; i < 10; i++)
        {
            // CorrectAnswer is 1-based and answer k is 2i + k + 1 - CorrectAnswer, so the option
            // at k = CorrectAnswer - 1 reads 2i, the true sum; for i = 3, CorrectAnswer is 4 and
            // the answers are 3, 4, 5, 6.
            var question = new QuestionsAndAnswers { Question = i + " + " + i + " = ?", Answers = new string[4], CorrectAnswer = i % 4 + 1 };
            for (int k = 0; k < 4; k++)
            {
                question.Answers[k] = (2 * i + k + 1 - question.CorrectAnswer).ToString();
            }
            Quiz.QnA.Add(question);
        }
        // GoPanel stays active itself and is hidden only through this inactive parent.
        background.SetActive(false);
        quizPanel.SetActive(false);

        // These private references are filled only now, after the GameManager's Awake has run.
        Set(Game, "item", inventory);
        Set(Game, "observer", observer);
        Set(Game, "QuizBG", background);
        Set(Game, "QuizPanel", quizPanel);

        Player = new GameObject("Player").AddComponent<Player_Interaction>();
        var entity = new GameObject("ExampleEntity");
        entity.AddComponent<ExampleEntity>();
        // Entity is the collider that Program's near and far commands pass to the player's trigger
        // methods.
        Entity = entity.AddComponent<Collider>();
    }

    static GameObject UI(string name, GameObject parent)
    {
        var gameObject = new GameObject(name, typeof(RectTransform));
        gameObject.transform.SetParent(parent?.transform);
        return gameObject;
    }

    static TextMeshProUGUI Text(string name, GameObject parent, string text)
    {
        var label = UI(name, parent).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    static Image Picture(string name, GameObject parent, Sprite sprite)
    {
        var image = UI(name, parent).AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }

    /// <summary>
    /// Fills a serialized field, as the inspector does.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        // A name that matches no private instance field makes GetField return null, and SetValue
        // then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
