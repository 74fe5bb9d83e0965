/*
 * Drives the game's scripts in the scenes that Scenes builds, calling their handlers directly and
 * running frames as Unity would. Each test starts from Load, whose frame destroys what the
 * previous test left and builds the scene afresh. Scenes' fields, SceneManager's object list,
 * Mouse.current and the managers' static instances are shared, which holds because xUnit runs the
 * tests of one class one after another.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The jobs, through the scripts as the example's scene builders join them; frames run as in Unity.
/// </summary>
public class GameTests
{
    static GameManager Game => Scenes.Game;

    static void Load(string scene)
    {
        Scenes.Register();
        SceneManager.LoadScene(scene);
        // Registering again only overwrites the same builders; the frame loads the scene and runs
        // its first frame, so every Start has run when Load returns.
        Scenes.Frame();
    }

    /// <summary>
    /// A new MainGame where no exploration succeeds and no danger comes.
    /// </summary>
    static void NewGame()
    {
        Load("MainGame");
        for (int i = 0; i < GameManager.MAP_COUNT; i++)
        {
            // These are the new manager's arrays, filled during the load frame; the overrides hold
            // until a day ends, which rolls new danger rates.
            Game.successRate[i] = -1;
            Game.dangerRate[i] = 0;
        }
    }

    /// <summary>
    /// Supplies gained by one exploration of map 1 at the given success rate, owning only the given masks.
    /// </summary>
    static int Explore(float successRate, params int[] masks)
    {
        Game.successRate[1] = successRate;
        Game.isMask = new bool[GameManager.MASK_COUNT];
        foreach (int mask in masks)
        {
            Game.isMask[mask] = true;
        }
        // Refilling stamina each call keeps repeated explorations in one test from reaching the
        // third, which ends the day; one exploration takes stamina from 3 to 2.
        Game.stamina = GameManager.MAX_STAMINA;
        int before = Game.supplies;
        Game.ExploreSelect(1);
        return Game.supplies - before;
    }

    static T Field<T>(object target, string name) =>
        (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

    static void ClickMap()
    {
        Scenes.MapButton.OnPointerClick(new PointerEventData());
        Scenes.Frame();
    }

    [Fact]
    public void GameStartLoadsMainGame()
    {
        Load("TitleScene");
        Scenes.Title.OnGameStart();
        // One frame is enough: the load that OnGameStart asks for happens at the frame's end.
        SceneManager.RunFrame();
        Assert.Equal("MainGame", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void StatusBarShowsTheNewGameAndRedrawsOnChange()
    {
        Load("MainGame");
        string[] shown() => new[] { "healthLevelText", "steminaText", "dayText", "suppliesText" }
            .Select(field => Field<TMP_Text>(Scenes.Status, field).text).ToArray();
        Assert.Equal(new[] { "100 %", "3", "1 Day", "10" }, shown());
        Game.supplies = 12;
        SceneManager.RunFrame();
        // Nothing tells the status bar about the change; a single frame makes it show.
        Assert.Equal("12", shown()[3]);
    }

    [Fact]
    public void MapOpensWithTheDaysOddsAndCloses()
    {
        Load("MainGame");
        var button = Scenes.MapButton.GetComponent<SpriteRenderer>();
        ClickMap();
        ClickMap();
        Assert.False(Scenes.Tiles[0].gameObject.activeInHierarchy);
        Assert.Equal("MapClose", button.sprite.name);
        // Resting ends the day, so the map opened afterwards must carry the new day's rates in
        // every tile's model.
        Game.Healing();
        ClickMap();
        Assert.True(Scenes.Tiles[0].gameObject.activeInHierarchy);
        Assert.Equal("MapOpen", button.sprite.name);
        foreach (var tile in Scenes.Tiles)
        {
            int map = tile.farmingMapData.MapIndex;
            Assert.Equal(Game.successRate[map], tile.farmingMapData.suppliePercent);
            Assert.Equal(Game.dangerRate[map], tile.farmingMapData.dangerPercent);
            Assert.Equal(Game.GetSupplyReward(map), tile.farmingMapData.supplierCount);
        }
    }

    [Fact]
    public void TooltipShowsTheMapAtTheMouseAndGoesBackOnLeaving()
    {
        Load("MainGame");
        ClickMap();
        var tile = Scenes.Tiles[1];
        tile.OnPointerEnter(new PointerEventData { position = new Vector2(100, 200) });
        var board = tile.transform.GetChild(0).GetComponent<InformationBoard>();
        Assert.Equal("School", board.title.text);
        Assert.Equal(System.Math.Round(Game.dangerRate[1]) + "%", board.dangerPercent.text);
        Assert.Equal(Game.successRate[1] + "%", board.suppliePercent.text);
        Assert.Equal(Game.GetSupplyReward(1).ToString(), board.supplierCount.text);
        Assert.Equal(tile.farmingMapData.Description, board.description.text);
        Assert.Same(tile.farmingMapData.suppliesprite, board.supplierImgae.sprite);
        Mouse.current.position.value = new Vector2(300, 50);
        SceneManager.RunFrame();
        // During the frame the board follows the mouse at an offset of (10, 5): mouse (300, 50)
        // puts it at (310, 55), since the stub maps screen points to the same world points.
        Assert.Equal(new Vector3(310, 55, 0), board.transform.position);
        tile.OnPointerExit(new PointerEventData());
        Assert.False(board.gameObject.activeSelf);
    }

    [Fact]
    public void PoolReusesItsCopiesAndMakesOnesForUnknownPrefabs()
    {
        Load("MainGame");
        var pool = ObjectPoolManager.Instance;
        var prefab = Scenes.Tiles[0].informationBoardPrefab;
        // Pooled copies keep the prefab's name, so the prewarmed copy is the root with that name
        // that is not the prefab itself.
        var prewarmed = SceneManager.GetActiveScene().GetRootGameObjects().Single(o => o.name == prefab.name && o != prefab);
        Assert.Same(prewarmed, pool.instantiatePool(prefab));
        Assert.True(prewarmed.activeSelf);
        pool.Release(prewarmed);
        Assert.False(prewarmed.activeSelf);
        Assert.Same(prewarmed, pool.instantiatePool(prefab));

        var unknown = new GameObject("Unknown");
        // A prefab the pool was not given still gets a copy under its own name, and that copy is
        // reused after Release.
        var fresh = pool.instantiatePool(unknown);
        Assert.NotSame(unknown, fresh);
        Assert.Equal("Unknown", fresh.name);
        pool.Release(fresh);
        Assert.Same(fresh, pool.instantiatePool(unknown));
    }

    [Fact]
    public void SuccessAddsTheTierRewardAndTheMapsMaskBonuses()
    {
        NewGame();
        Assert.Equal(1, Explore(100));
        Assert.Equal(2, Game.stamina);
        // With mask 2 owned, the same certain exploration of map 1 yields 2.
        Assert.Equal(2, Explore(100, 2));
        // The rate mask (1*2+1) makes 90 certain, and adds no more than 10.
        Assert.Equal(1, Explore(90, 3));
        // At -10.001, even the full 10 leaves the rate below zero, so nothing is gained.
        Assert.Equal(0, Explore(-10.001f, 3));

        Game.successRate = new float[] { 80, 40, 20, 10, 5 };
        // Rewards double as the rate halves: 80 gives 1, 40 gives 2, down to 5 giving 16.
        Assert.Equal(new[] { 1, 2, 4, 8, 16 }, Enumerable.Range(0, GameManager.MAP_COUNT).Select(Game.GetSupplyReward));
    }

    [Fact]
    public void DangerTakesAThirdOfSuppliesOrHealthOrAnOwnedMask()
    {
        NewGame();
        Game.dangerRate[1] = 100;
        var seen = new HashSet<string>();
        // Danger at 100 comes on every exploration; since which loss it brings is random, the loop
        // runs until all three have been seen, at most 300 times.
        for (int i = 0; i < 300 && seen.Count < 3; i++)
        {
            Game.supplies = 10;
            Game.health = 100;
            // A rate of -20 fails even with every mask owned, the rate mask adding at most 10.
            Explore(-20, Enumerable.Range(0, GameManager.MASK_COUNT).ToArray());
            int masks = Game.isMask.Count(owned => owned);
            if (Game.supplies != 10)
            {
                // Losing supplies takes a third, 10 becoming 7, and nothing else changes.
                Assert.Equal((7, 100, 10), (Game.supplies, Game.health, masks));
                seen.Add("supplies");
            }
            else if (Game.health != 100)
            {
                // A health loss runs from 10 to 39 and leaves supplies and masks alone.
                Assert.InRange(Game.health, 61, 90);
                Assert.Equal(10, masks);
                seen.Add("health");
            }
            else if (masks != 10)
            {
                // All ten are owned, so only the lost one can be found again.
                Assert.Equal(9, masks);
                seen.Add("mask");
            }
        }
        Assert.Equal(3, seen.Count);

        for (int i = 0; i < 100; i++)
        {
            Game.health = 100;
            // With no masks owned and health refilled so the game never ends, one exploration
            // leaves at most one mask owned.
            Explore(-1);
            Assert.True(Game.isMask.Count(owned => owned) <= 1);
        }
    }

    [Fact]
    public void ThirdExplorationEndsTheDayAndResetsIt()
    {
        NewGame();
        ClickMap();
        Scenes.Tiles[0].OnPointerEnter(new PointerEventData());
        var board = Scenes.Tiles[0].transform.GetChild(0).gameObject;
        // Before the day ends, the map is open, a board is shown and mask 4 is worn; the checks
        // below see each of these undone.
        Scenes.DropOnMaskSlot(Scenes.Masks[4], new PointerEventData());
        Game.ExploreSelect(0);
        Game.ExploreSelect(0);
        Assert.Equal(1, Game.day);
        // Mask 5 becomes owned just before the ending exploration, so the last check shows the
        // icons refresh from isMask at day end.
        Game.isMask[5] = true;
        Game.ExploreSelect(0);
        Scenes.Frame();

        // Nothing was gained, so supplies going from 10 to 5 is the day's cost, and stamina
        // refills to 3.
        Assert.Equal((2, 5, 3), (Game.day, Game.supplies, Game.stamina));
        Assert.All(Game.dangerRate, rate => Assert.InRange(rate, 30, 60));
        Assert.False(Scenes.Tiles[0].gameObject.activeInHierarchy);
        Assert.False(board.activeSelf);
        Assert.Equal("Idle", Scenes.MaskSlot.GetComponent<Image>().sprite.name);
        Assert.Equal(-1, Field<int>(Game, "PlayerMaskIndex"));
        Assert.Equal(Game.isMask, Scenes.Masks.Select(icon => icon.GetComponent<Image>().enabled));
    }

    [Fact]
    public void RestHealsAndEndsTheDay()
    {
        NewGame();
        Game.Healing();
        // Resting adds 20 to 29 health to the starting 100 and, like every day end, costs 5
        // supplies.
        Assert.InRange(Game.health, 120, 129);
        Assert.Equal((2, 5), (Game.day, Game.supplies));
    }

    [Fact]
    public void GameOverOnLowHealthOrSuppliesAndANewGameStartsFresh()
    {
        NewGame();
        Game.health = 29;
        // At health 29 the next exploration ends the game, and the frame loads TitleScene.
        Game.ExploreSelect(0);
        Scenes.Frame();
        Assert.Equal("TitleScene", SceneManager.GetActiveScene().name);
        Scenes.Title.OnGameStart();
        Scenes.Frame();
        // GameManager.instance must be the new scene's manager, not the destroyed one, and the
        // game restarts from its starting values.
        Assert.Same(Scenes.Game, GameManager.instance);
        Assert.Equal((1, 100, 3, 10), (Game.day, Game.health, Game.stamina, Game.supplies));

        // Low supplies end the game too: with 4 left, the day end brought by resting sends it back
        // to the title.
        Game.supplies = 4;
        Game.Healing();
        Scenes.Frame();
        Assert.Equal("TitleScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void QuizRoundOfTenAndOnlyAPerfectOneAddsASupply()
    {
        NewGame();
        var quiz = Scenes.Quiz;
        void open()
        {
            // ONQuiz does not open the quiz on every call, so it is retried up to 1000 times until
            // the background shows.
            for (int i = 0; i < 1000 && !quiz.BackGround.activeSelf; i++)
            {
                Scenes.Tiles[0].ONQuiz();
            }
            Scenes.Frame();
        }
        void answer(bool correct) =>
            quiz.options.Select(option => option.GetComponent<AnswerScript>()).First(option => option.isCorrect == correct).Answer();

        open();
        for (int i = 0; i < 10; i++) answer(false);
        Assert.Equal("0/10", quiz.ScoreTxt.text);
        Assert.False(quiz.Quizpanel.activeSelf);
        quiz.retry();
        Assert.False(quiz.GoPanel.activeSelf);
        for (int i = 0; i < 10; i++) answer(true);
        Assert.Equal("10/10", quiz.ScoreTxt.text);
        quiz.Exit();
        Assert.False(quiz.BackGround.activeSelf);
        // After the perfect round, the same certain exploration yields 2 instead of 1; after nine
        // of ten below it yields 1.
        Assert.Equal(2, Explore(100));

        open();
        answer(false);
        for (int i = 0; i < 9; i++) answer(true);
        Assert.Equal("9/10", quiz.ScoreTxt.text);
        quiz.Exit();
        Assert.Equal(1, Explore(100));
    }

    [Fact]
    public void OwnedMasksShowAndADroppedOneIsWorn()
    {
        NewGame();
        Game.isMask[4] = true;
        // Resting ends the day, which refreshes the icons, so each icon's Image is enabled exactly
        // when its mask is owned.
        Game.Healing();
        Assert.Equal(Game.isMask, Scenes.Masks.Select(icon => icon.GetComponent<Image>().enabled));
        // Dropping mask 4's icon shows its sprite in the slot and records 4 as the worn mask.
        Scenes.DropOnMaskSlot(Scenes.Masks[4], new PointerEventData());
        Assert.Equal("Mask4", Scenes.MaskSlot.GetComponent<Image>().sprite.name);
        Assert.Equal(4, Field<int>(Game, "PlayerMaskIndex"));
    }

    class Interactable : MonoBehaviour, IInteractEntity
    {
        public GameObject interactor;

        public void Interact(GameObject interactor) => this.interactor = interactor;
    }

    [Fact]
    public void InteractReachesOnlyTheInteractableWhoseTriggerThePlayerIsIn()
    {
        Load("MainGame");
        var player = Scenes.Player;
        // Outside any trigger pressing does nothing; the scene's placeholder does nothing either.
        player.SendMessage("OnButton");
        player.SendMessage("OnTriggerEnter", Scenes.Entity);
        player.SendMessage("OnButton");

        var entity = new GameObject("Interactable");
        var interactable = entity.AddComponent<Interactable>();
        var trigger = entity.AddComponent<Collider>();
        player.SendMessage("OnTriggerEnter", trigger);
        // Entering a trigger with no interactable afterwards does not take the press away from the
        // interactable.
        player.SendMessage("OnTriggerEnter", new GameObject("Wall").AddComponent<Collider>());
        player.SendMessage("OnButton");
        Assert.Same(player.gameObject, interactable.interactor);
        interactable.interactor = null;
        player.SendMessage("OnTriggerExit", trigger);
        player.SendMessage("OnButton");
        Assert.Null(interactable.interactor);
    }
}
