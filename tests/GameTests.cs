using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The jobs, through the scripts as the example's scene builders join them; frames run as in Unity.
/// </summary>
public class GameTests
{
    static void Load(string scene)
    {
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Scenes.Frame();
    }

    [Fact]
    public void GameStartLoadsMainGame()
    {
        Load("TitleScene");
        Scenes.Title.OnGameStart();
        SceneManager.RunFrame();
        Assert.Equal("MainGame", SceneManager.GetActiveScene().name);
    }
}
