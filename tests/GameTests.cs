/*
 * Checks the scene each menu button requests through the SceneManager stub, then plays the example
 * game in timed slices whose checks build on Game's static state and the shared Engine clock.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    [Fact]
    public void MenuButtonsLoadTheirScenes()
    {
        var menu = new Mainmenu();
        menu.PlayGame();
        Assert.Equal(1, SceneManager.requested);
        menu.RestartButton();
        Assert.Equal("GameScene", SceneManager.requested);
        menu.MainMenu();
        Assert.Equal(0, SceneManager.requested);
    }

    [Fact]
    public void BallAndPaddlesPlayARound()
    {
        Game.Load();
        Game.Run(5.1f);
        Assert.False(Game.countdown.gameObject.activeSelf);
        Game.Run(0.5f);
        Assert.Equal(-19.65, Game.ball.transform.GetComponent<Rigidbody2D>().velocity.x, 2);
        Game.Run(1);
        Assert.Equal(("0", "1", "4"), (Game.playerScore.text, Game.aiScore.text, Game.countdown.text));
        Game.ball.transform.position = new(0, 3);
        // Input.axes is static, so this held value stays for any later test in the process.
        Input.axes["Vertical"] = 1;
        Game.Run(1);
        Assert.Equal(8, Game.player.transform.position.y, 0.2f);
        Assert.Equal(3, Game.ai.transform.position.y, 0.2f);
    }
}
