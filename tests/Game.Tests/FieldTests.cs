using GameStuff;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 2-6: the field and the round, drawing and filling (with swipes on a phone), the win
/// percentage, the enemies, death and lives; then the line's destruction cascade. The player starts
/// on the border corner (0,0).
/// </summary>
public class FieldTests : HostTest
{
    [Fact]
    public void TheFieldGeneratesAndTheRoundStartsOnAKeyAfterTheDelay()
    {
        Round.OpenMenu();
        Player.Click("NewRun");
        Round.Press(KeyCode.Space);
        Assert.Equal(GameStatus.pre, XonGame.game.status);
        Assert.Contains("PRESS SPACE", Player.Show());

        Round.Start();
        Assert.Equal(GameStatus.inProgress, XonGame.game.status);
        Assert.DoesNotContain("PRESS SPACE", Player.Show());
        Assert.Equal(64, XonGame.field.TileTypeCount(Scenes.borderTile));
        Assert.Equal(216, XonGame.field.TileTypeCount(Scenes.openTile));
        Assert.Null(XonGame.field.GetTile(20, 0));
        Assert.Equal(2, XonGame.enemySpawner.enemies.Count);
        Assert.Contains("PercentText: 0/80%", Player.Show());
    }

    [Fact]
    public void ALineAcrossTheFieldFillsThePocketWithoutAnEnemyAndScoresIt()
    {
        Round.StartFrom("NewRun");
        Round.ParkEnemies(10, -6);
        XonGame.game.scoreMultiplier = 2;

        Round.Go(KeyCode.RightArrow, 3, 0);
        Round.Go(KeyCode.DownArrow, 3, 13);
        Host.Frames(10);

        // The 2x12 pocket on the left and the line fill; the enemies' pocket stays open.
        Assert.Equal(36, XonGame.field.TileTypeCount(Scenes.fillTile));
        Assert.Equal(180, XonGame.field.TileTypeCount(Scenes.openTile));
        Assert.Equal(Scenes.fillTile, XonGame.field.GetTile(1, 12).occupiedBy.original);
        Assert.Equal(Scenes.openTile, XonGame.field.GetTile(4, 1).occupiedBy.original);
        // 10 * 24 * 1.1^(sqrt 24 - 1) = 348, doubled by the multiplier.
        Assert.Equal(696, XonGame.game.score);
        Assert.Contains("Score: 696", Player.Show());
        Assert.Contains("PercentText: 16/80%", Player.Show());
        Assert.Equal(new Vector3(3, -13, 0), XonGame.player.transform.position);
    }

    [Fact]
    public void OnMobileSwipesDrawTheLineAndTheTapThatStartsTheRoundMovesNobody()
    {
        Application.platform = RuntimePlatform.Android;
        Round.OpenMenu();
        Player.Click("NewRun");
        Host.Frames(30);
        Player.Click("PressStart");
        Host.Frames(20);
        Assert.Equal(GameStatus.inProgress, XonGame.game.status);
        Assert.Equal(Vector3.zero, XonGame.player.transform.position);

        Round.ParkEnemies(10, -6);
        SwipeTo("right", 2, 0);
        SwipeTo("down", 2, 2);
        SwipeTo("left", 0, 2);
        Player.Lift();
        Host.Frames(10);
        Assert.Equal(4, XonGame.field.TileTypeCount(Scenes.fillTile));
    }

    [Fact]
    public void ASwipeBegunOnAnInputPreventionAreaDoesNotSteer()
    {
        Application.platform = RuntimePlatform.Android;
        Round.OpenMenu();
        Player.Click("NewRun");
        Round.Start();
        // An area over the middle of the screen, where the swipe's finger comes down.
        GameObject area = new GameObject("Area");
        area.transform.position = Camera.main.transform.position;
        area.AddComponent<BoxCollider2D>().size = new Vector2(4, 4);
        area.AddComponent<InputPreventionArea>().preventionArea = area.GetComponent<BoxCollider2D>();

        Player.Swipe("right");
        Host.Frames(20);
        Player.Lift();
        Assert.Equal(Vector3.zero, XonGame.player.transform.position);
    }

    /// <summary>Swipes the named way and holds the finger there until the player heads for spot (x, y).</summary>
    static void SwipeTo(string way, int x, int y)
    {
        Player.Swipe(way);
        Round.HeadFor(x, y);
    }

    [Fact]
    public void FillingAboveTheWinPercentageWinsTheLevel()
    {
        Round.StartFrom("NewRun");
        Round.ParkEnemies(18, -6);

        Round.Go(KeyCode.RightArrow, 16, 0);
        Round.Go(KeyCode.DownArrow, 16, 13);
        Host.Frames(10);

        // 192 of the 216 inner tiles: 88%, above 80%; the winning fill still scores its 180 tiles.
        Assert.Equal(GameStatus.victory, XonGame.game.status);
        Assert.Contains("PercentText: 88/80%", Player.Show());
        Assert.Equal(5877, XonGame.game.score);
    }

    [Fact]
    public void TheBouncerTurnsAtWallsAndTheWallHuggerFollowsThem()
    {
        Round.StartFrom("NewRun");
        XonEnemy bouncer = XonGame.enemySpawner.enemies[0];
        XonEnemy hugger = XonGame.enemySpawner.enemies[1];
        float minX = 99, maxX = -99, minY = 99, maxY = -99;
        Vector3 huggerStart = hugger.transform.position;
        bool huggerOffWall = false;
        for (int i = 0; i < 300; i++)
        {
            Host.Frame();
            Vector3 b = bouncer.transform.position;
            minX = Mathf.Min(minX, b.x);
            maxX = Mathf.Max(maxX, b.x);
            minY = Mathf.Min(minY, b.y);
            maxY = Mathf.Max(maxY, b.y);
            // Along the inner side of the border ring: half a tile off the wall's centres.
            Vector3 h = hugger.transform.position;
            if (!(Near(h.x, 0.5f) || Near(h.x, 18.5f) || Near(h.y, -0.5f) || Near(h.y, -12.5f)))
                huggerOffWall = true;
        }
        // At 4 tiles/s near a diagonal it goes some 17 tiles up or down in 6 s, more than the field's
        // height, so it has turned at walls; its 0.4 radius turns it 0.9 from a border tile's centre.
        Assert.True(maxX - minX > 10 && maxY - minY > 6);
        Assert.True(minX >= 0.9f && maxX <= 18.1f && minY >= -12.1f && maxY <= -0.9f);
        Assert.False(bouncer.dead);
        Assert.False(huggerOffWall);
        Assert.False(hugger.dead);
        // 300 frames at 3 tiles/s go round a corner of the 18x12 ring.
        Vector3 moved = hugger.transform.position - huggerStart;
        Assert.True(Mathf.Abs(moved.x) > 1 && Mathf.Abs(moved.y) > 1);

        // Stopped on the left wall's edge, the hugger keeps the pocket it stands in open.
        Round.ParkEnemies(10, -6);
        hugger.transform.position = new Vector3(0.5f, -8.2f, 0);
        Round.Go(KeyCode.RightArrow, 4, 0);
        Round.Go(KeyCode.DownArrow, 4, 13);
        Host.Frames(10);
        Assert.Equal(Scenes.openTile, XonGame.field.GetTile(1, 8).occupiedBy.original);
        Assert.False(hugger.dead);
    }

    [Fact]
    public void ThePlayerDiesOnAnEnemysTouchAndOnCrossingTheLineAndRespawnsWithALifeLess()
    {
        Round.StartFrom("NewRun");
        Round.ParkEnemies(3, -4);

        // Walking down into the parked bouncer: the touch kills; the line drawn so far goes.
        Round.Go(KeyCode.RightArrow, 3, 0);
        Round.Go(KeyCode.DownArrow, 3, 13);
        Assert.True(XonGame.player.isDead);
        Assert.True(XonGame.player.transform.position.y > -3.5f);
        Assert.Null(XonGame.field.GetTile(3, 1).occupiedBy);
        // The death animation (6 frames at 10 a second) plays before the life is taken.
        Host.Frames(20);
        Assert.True(XonGame.player.isDead);
        Assert.Contains("LivesText: 3", Player.Show());
        Host.Frames(20);
        Assert.False(XonGame.player.isDead);
        Assert.Equal(Vector3.zero, XonGame.player.transform.position);
        Assert.Contains("LivesText: 2", Player.Show());

        // Round a loop that enters its own line at (4,2).
        Round.Go(KeyCode.RightArrow, 4, 0);
        Round.Go(KeyCode.DownArrow, 4, 3);
        Round.Go(KeyCode.RightArrow, 6, 3);
        Round.Go(KeyCode.UpArrow, 6, 2);
        Round.Go(KeyCode.LeftArrow, 4, 2);
        Assert.True(XonGame.player.isDead);
        Host.Frames(50);
        Assert.Null(XonGame.field.GetTile(4, 1).occupiedBy);
        Assert.Equal(Vector3.zero, XonGame.player.transform.position);
        Assert.Contains("LivesText: 1", Player.Show());
        Assert.Equal(GameStatus.inProgress, XonGame.game.status);
    }

    [Fact]
    public void AnEnemyHittingTheLineSendsTheCascadeBothWaysAndItKillsThePlayer()
    {
        Round.StartFrom("NewRun");
        Round.ParkEnemies(18, -6);

        Round.Go(KeyCode.RightArrow, 3, 0);
        Round.Go(KeyCode.DownArrow, 3, 8);
        // The line's middle tile is hit as the player goes on down.
        XonGame.enemySpawner.enemies[0].transform.position = new Vector3(3, -5, 0);
        Host.Frames(4);
        Assert.Equal("LineBroken", LineSprite(3, 5));
        Assert.Equal("LineTile", LineSprite(3, 3));
        Host.Frames(4);
        Assert.Equal("LineBroken", LineSprite(3, 4));
        Assert.Equal("LineBroken", LineSprite(3, 6));
        Assert.False(XonGame.player.isDead);

        Host.Frames(20);
        Assert.True(XonGame.player.isDead);
        Assert.True(XonGame.player.transform.position.y < -8);
        Assert.Equal(216, XonGame.field.TileTypeCount(Scenes.openTile) + EmptySpots());
    }

    static string LineSprite(int x, int y)
    {
        return XonGame.field.GetTile(x, y).occupiedBy.GetComponent<SpriteRenderer>().sprite.name;
    }

    static int EmptySpots()
    {
        int empty = 0;
        for (int x = 0; x < XonGame.field.width; x++)
            for (int y = 0; y < XonGame.field.height; y++)
                if (XonGame.field.GetTile(x, y).occupiedBy == null)
                    empty++;
        return empty;
    }

    static bool Near(float a, float b)
    {
        return Mathf.Abs(a - b) < 0.01f;
    }
}
