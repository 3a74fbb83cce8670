using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Buttons2D;
using GameStuff;
using TiledGame;

/// <summary>
/// The player's side of the start: a click as the mouse would make it, and what the screen shows, as text.
/// </summary>
public static class Player
{
    /// <summary>
    /// Moves the mouse over the named object, presses and releases the left button, a frame each; on a
    /// mobile platform, a finger touches down there and lifts.
    /// </summary>
    public static bool Click(string name)
    {
        GameObject target = Host.Find(name);
        Camera camera = Camera.main;
        if (target == null || camera == null || !Visible(target.transform, camera))
            return false;
        float pixelsPerUnit = Screen.height / (2 * camera.orthographicSize);
        Vector3 offset = target.transform.position - camera.transform.position;
        Vector2 point = new Vector2(Screen.width / 2f + offset.x * pixelsPerUnit, Screen.height / 2f + offset.y * pixelsPerUnit);
        if (GameUtility.GetPlatform() == PlatformType.Mobile)
        {
            Host.SetTouches(new Touch(0, point, TouchPhase.Began, Vector2.zero));
            Host.Frame();
            Host.SetTouches(new Touch(0, point, TouchPhase.Ended, Vector2.zero));
            Host.Frame();
            return true;
        }
        Host.mousePosition = point;
        Host.SetMouseButton(0, true);
        Host.Frame();
        Host.SetMouseButton(0, false);
        Host.Frame();
        return true;
    }

    static bool fingerDown;
    static Vector2 finger;

    /// <summary>
    /// A finger swipes the named way (left, right, up or down) past the player's swipe distance and
    /// stays down until lifted; a finger not yet down touches down mid-screen first, for a frame.
    /// </summary>
    public static bool Swipe(string way)
    {
        TiledPlayerInput input = Object.FindObjectOfType<TiledPlayerInput>();
        Vector2 step;
        switch (way)
        {
            case "left": step = new Vector2(-1, 0); break;
            case "right": step = new Vector2(1, 0); break;
            case "up": step = new Vector2(0, 1); break;
            case "down": step = new Vector2(0, -1); break;
            default: return false;
        }
        if (input == null)
            return false;
        if (!fingerDown)
        {
            fingerDown = true;
            finger = new Vector2(Screen.width / 2f, Screen.height / 2f);
            Host.HoldFinger(finger);
            Host.Frame();
        }
        finger = finger + step * (input.swipeDistance + 1);
        Host.HoldFinger(finger);
        return true;
    }

    public static void Lift()
    {
        fingerDown = false;
        Host.LiftFinger();
    }

    static bool Visible(Transform t, Camera camera)
    {
        Vector3 d = t.position - camera.transform.position;
        float halfHeight = camera.orthographicSize;
        return Mathf.Abs(d.x) <= halfHeight * Screen.width / Screen.height && Mathf.Abs(d.y) <= halfHeight;
    }

    /// <summary>
    /// The loaded scene, the game's state, the field (# border, . open, = filled, + line, blank empty;
    /// @ player, X dead player, E enemy, e dead enemy, P power-up), the texts and the buttons on screen.
    /// </summary>
    public static string Show()
    {
        StringBuilder screen = new StringBuilder();
        screen.AppendLine("scene " + Application.loadedLevelName);
        BaseGame game = BaseGame.baseGame;
        if (game != null)
            screen.AppendLine("game " + game.status + (game.paused ? ", paused" : ""));
        TiledField field = Object.FindObjectOfType<TiledField>();
        if (field != null && field.GetTile(0, 0) != null)
            AppendField(screen, field);
        Camera camera = Camera.main;
        foreach (SpriteText text in Object.FindObjectsOfType<SpriteText>())
        {
            if (text.text != "" && Visible(text.transform, camera))
                screen.AppendLine(text.name + ": " + text.text);
        }
        List<string> buttons = new List<string>();
        foreach (Button2D button in Object.FindObjectsOfType<Button2D>())
        {
            if (Visible(button.transform, camera))
                buttons.Add(button.name + (button.locked ? " (locked)" : ""));
        }
        screen.AppendLine("buttons: " + string.Join(", ", buttons));
        return screen.ToString();
    }

    static void AppendField(StringBuilder screen, TiledField field)
    {
        char[,] cells = new char[field.width, field.height];
        for (int x = 0; x < field.width; x++)
        {
            for (int y = 0; y < field.height; y++)
            {
                BaseTile tile = field.GetTile(x, y).occupiedBy;
                if (tile == null)
                    cells[x, y] = ' ';
                else if (tile is XonCreationTile)
                    cells[x, y] = '+';
                else if (tile.border)
                    cells[x, y] = '#';
                else
                    cells[x, y] = tile.solid ? '=' : '.';
            }
        }
        foreach (XonPowerup powerup in Object.FindObjectsOfType<XonPowerup>())
            Mark(cells, field, powerup.transform, 'P');
        foreach (XonEnemy enemy in Object.FindObjectsOfType<XonEnemy>())
            Mark(cells, field, enemy.transform, enemy.dead ? 'e' : 'E');
        foreach (XonPlayer player in Object.FindObjectsOfType<XonPlayer>())
            Mark(cells, field, player.transform, player.isDead ? 'X' : '@');
        for (int y = 0; y < field.height; y++)
        {
            for (int x = 0; x < field.width; x++)
                screen.Append(cells[x, y]);
            screen.AppendLine();
        }
    }

    static void Mark(char[,] cells, TiledField field, Transform t, char mark)
    {
        TileSpot spot = field.GetTileWorld(t.position.x, t.position.y);
        if (spot != null)
            cells[spot.iX, spot.iY] = mark;
    }
}
