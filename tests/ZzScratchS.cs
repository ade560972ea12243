using UnityEngine.SceneManagement;
using Xunit;
public class ZzScratchS
{
    [Fact]
    public void Fades()
    {
        GameFixture.Start();
        SceneChange.FadeCanvasGroup("Shop");
        GameFixture.Run(1f);
        Assert.Equal("Shop", SceneManager.GetActiveScene().name);
        SceneChange.FadeInOutAsync(1);
        GameFixture.Run(1f);
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
        SceneChange.FadeIn("Achievement");
        GameFixture.Run(1f);
        Assert.Equal("Achievement", SceneManager.GetActiveScene().name);
        Assert.Null(GameFixture.Find<SceneChangeEffect.FadeCanvasGroup>());
        Assert.Null(GameFixture.Find<SceneChangeEffect.FadeInOut>());
        Assert.Empty(UnityEngine.Engine.Exceptions);
    }
}
