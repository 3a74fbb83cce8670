/*
 * Checks that the screen layout reacts to the screen's shape and to the platform. Each scene is
 * registered with Host.AddScene, built by its lambda when Host.LoadLevel loads it, and checked
 * after Host.Frame advances it. The first test changes Screen.width and Screen.height between
 * frames. It then checks which frame set is active, the camera's orthographic size and height, and
 * where a ScreenAlign object sits. The second test loads the menu scene once on the default
 * platform and again after Application.platform is set to Android. It compares a pointer's
 * position, two platform objects, a collider's reach and the auto-rotation settings.
 */
using Activators;
using UnityEngine;
using Xunit;

/// <summary>Job 27: the screen layout follows the screen's size and the platform.</summary>
public class LayoutTests : HostTest
{
    /// <summary>
    /// Makes a bare named object at a world position; the layout components take these transforms
    /// as marker points.
    /// </summary>
    static Transform Point(string name, float x, float y, float z = 0)
    {
        Transform t = new GameObject(name).transform;
        t.position = new Vector3(x, y, z);
        return t;
    }

    // The second run is the same scene moved by (2, 1): the top points hang under the mid point.
    [Theory]
    [InlineData(0, 0)]
    [InlineData(2, 1)]
    public void RatioSwitchesObjectsAndCameraAndTheAlignedEdgeFollows(float x, float y)
    {
        GameObject tall = null, wide = null;
        Camera cam = null;
        Transform header = null;
        Host.AddScene("game", () =>
        {
            RatioController ratio = new GameObject("Ratio").AddComponent<RatioController>();
            ratio.toggleRatio = 0.7f;
            ratio.higherObjects.Add(tall = new GameObject("TallFrame"));
            ratio.lowerObjects.Add(wide = new GameObject("WideFrame"));
            cam = new GameObject("Camera").AddComponent<Camera>();
            cam.transform.position = new Vector3(x, y, -10);
            AutoResolution auto = cam.gameObject.AddComponent<AutoResolution>();
            auto.useCamera = cam;
            auto.minimumPoint = Point("FieldCorner", x + 8, y + 3);
            ratio.gameplayCam = cam;
            ratio.camMidPoint = Point("CamMid", x, y, -10);
            ratio.gameTopPoint = Point("GameTop", x, y + 5);
            // Setting parent keeps the world position, so GameTop stays at y + 5 and from here on
            // moves with CamMid.
            ratio.gameTopPoint.parent = ratio.camMidPoint;
            ratio.topBorderPoint = Point("TopBorder", x, y + 4);
            ratio.topPoint = Point("Top", x, y + 6);
            ratio.topPoint.parent = ratio.camMidPoint;
            header = Point("Header", x + 2, y);
            ScreenAlign align = header.gameObject.AddComponent<ScreenAlign>();
            align.alignCam = cam;
            align.alignTo = ScreenAlign.AlignTo.top;
            ratio.forceAlign.Add(align);
        });
        Host.LoadLevel("game");
        Host.Frame();
        // 4:3 is tall: the border above the field widens the view by 1 / (1 - 2/12) and lifts it.
        Assert.True(tall.activeSelf);
        Assert.False(wide.activeSelf);
        Assert.Equal(6, cam.orthographicSize, 3);
        Assert.Equal(y + 1, cam.transform.position.y, 3);
        // Traced: the header is aligned to the camera's top edge, camera y + 1 plus size 6, giving
        // y + 7, while its x + 2 and z 0 are kept.
        Assert.Equal(new Vector3(x + 2, y + 7, 0), header.position);

        // This test expects the two shapes to fall on opposite sides of toggleRatio 0.7: 720 /
        // 1280 is 0.5625 and 3 / 4 is 0.75.
        Screen.width = 1280;
        Screen.height = 720;
        Host.Frames(2);
        // 16:9 is wide: AutoResolution fits the field corner (8, 3) across: 8 * 720 / 1280.
        Assert.False(tall.activeSelf);
        Assert.True(wide.activeSelf);
        Assert.Equal(4.5f, cam.orthographicSize, 3);
        Assert.Equal(y, cam.transform.position.y, 3);
        // The top edge is now the camera's y plus 4.5, so the header follows it down by 2.5 from y
        // + 7.
        Assert.Equal(y + 4.5f, header.position.y, 3);

        Screen.height = 640;
        Host.Frame();
        // Same fit with a lower screen: 8 * 640 / 1280 = 4.
        Assert.Equal(4, cam.orthographicSize, 3);

        Screen.width = 1024;
        Screen.height = 768;
        // Back at 4:3 the tall set and the bordered size of 6 return, so the layout is recomputed
        // in both directions, not only once.
        Host.Frame();
        Assert.True(tall.activeSelf);
        Assert.Equal(6, cam.orthographicSize, 3);
        Assert.Equal(y + 7, header.position.y, 3);
    }

    [Fact]
    public void MobileSetupRunsOnlyOnMobile()
    {
        Transform pointer = null;
        GameObject quit = null, back = null;
        BoxCollider2D play = null;
        Host.AddScene("menu", () =>
        {
            Act_Move move = new GameObject("Pointer").AddComponent<Act_Move>();
            pointer = move.transform;
            // Index 0 is the start, 1 the web spot at x 1 and 2 the mobile spot at x 2, matching
            // the Activation indexes below.
            move.movePoints.AddRange(new[] { Point("Start", 0, 0), Point("WebSpot", 1, 0), Point("MobileSpot", 2, 0) });
            quit = new GameObject("QuitButton");
            back = new GameObject("BackHint");
            back.SetActive(false);
            MobileExclude exclude = new GameObject("Platform").AddComponent<MobileExclude>();
            exclude.excludeFromMobile.Add(quit);
            exclude.includeFromMobile.Add(back);
            exclude.onWeb = new Activation { activator = move, activationIndex = 1 };
            exclude.onMobile = new Activation { activator = move, activationIndex = 2 };
            GameObject button = new GameObject("Play");
            play = button.AddComponent<BoxCollider2D>();
            MobileColliderExtender extender = button.AddComponent<MobileColliderExtender>();
            extender.adjustCollider = play;
            // A BoxCollider2D is 1 by 1 unless sized, reaching 0.5 from its centre; 2 by 2 reaches
            // 1, which decides the probe at x 0.8 below.
            extender.newSize = new Vector2(2, 2);
            button.AddComponent<ScreenOrientationFix>();
        });
        Host.LoadLevel("menu");
        Host.Frame();
        Assert.Equal(1, pointer.position.x);
        Assert.True(quit.activeSelf);
        Assert.False(back.activeSelf);
        // On the default platform the collider keeps its 1 by 1 size, so x 0.8 is outside it.
        Assert.False(play.OverlapPoint(new Vector2(0.8f, 0)));

        Application.platform = RuntimePlatform.Android;
        // The scene is loaded again so the platform setup runs under Android; the lambda rebuilds
        // every object, so the captured references are replaced.
        Host.LoadLevel("menu");
        Host.Frame();
        Assert.Equal(2, pointer.position.x);
        Assert.False(quit.activeSelf);
        Assert.True(back.activeSelf);
        Assert.True(play.OverlapPoint(new Vector2(0.8f, 0)));
        Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);
        Assert.True(Screen.autorotateToLandscapeLeft && Screen.autorotateToLandscapeRight);
        Assert.False(Screen.autorotateToPortrait || Screen.autorotateToPortraitUpsideDown);
    }
}
