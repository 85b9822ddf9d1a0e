using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : EngineTest
{
    [Fact]
    public void SplashLoadsTheMenuAfterAFifthOfASecond()
    {
        EngineHost.AddScene(0, "Splash", () => With<splashscnee>("splash"));
        EngineHost.AddScene(1, "MainMenuScene", () => Obj("menu"));
        EngineHost.LoadScene(0);
        EngineHost.Run(0.1f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        EngineHost.Run(0.2f);
        Assert.Equal("MainMenuScene", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("splash"));
    }
}
