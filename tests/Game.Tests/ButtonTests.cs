/*
 * Drives 2D buttons through the host's mouse, touch, key and wheel input and checks what their
 * response components do. Each scene holds a camera and a Button2DManager, and buttons are box
 * colliders placed in world units that At turns into screen points. Lock actions aimed at a second
 * button make a click's result visible: an activation that ran shows up as that button's locked
 * flag. Mouse and Touch set the input and step one frame, so the asserts after them see that
 * frame's result.
 */
using Activators;
using Buttons2D;
using UnityEngine;
using Xunit;

/// <summary>Jobs 25-26: 2D buttons under the mouse and touches, their responses, locks, keys, slider and scroll field.</summary>
public class ButtonTests : HostTest
{
    // The screen point over a world point, for the default camera (size 5 at the origin, 1024x768).
    static Vector3 At(float x, float y)
    {
        // Size 5 makes the view 10 units tall over 768 pixels, which is 76.8 pixels a unit,
        // centred at pixel (512, 384). For example, At(1, 0) is (588.8, 384).
        return new Vector3(512 + x * 76.8f, 384 + y * 76.8f, 0);
    }

    static void Scene()
    {
        new GameObject("Camera").AddComponent<Camera>();
        new GameObject("Buttons").AddComponent<Button2DManager>();
    }

    static Button2D Button(string name, float x, float y, float width = 2, float height = 1)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        // The collider is centred on the object, so the default 2x1 button covers x from -1 to 1
        // and y from -0.5 to 0.5 around its position.
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return go.AddComponent<Button2D>();
    }

    static Act_LockButton Locker(Button2D target)
    {
        Act_LockButton locker = new GameObject("Lock" + target.name).AddComponent<Act_LockButton>();
        locker.lockButtons.Add(target);
        return locker;
    }

    static void Mouse(bool held)
    {
        Host.SetMouseButton(0, held);
        Host.Frame();
    }

    static void Touch(float x, float y, TouchPhase phase)
    {
        Host.SetTouches(new Touch(0, At(x, y), phase, Vector2.zero));
        Host.Frame();
    }

    [Fact]
    public void MouseHoverPressAndReleaseShowTheSpritesFlashAndRunTheActivator()
    {
        Sprite idle = new Sprite("idle", 64, 32), hover = new Sprite("hover", 64, 32), down = new Sprite("down", 64, 32);
        Button2D play = null, other = null;
        SpriteRenderer shown = null, flash = null;
        Host.AddScene("Menu", () =>
        {
            Scene();
            other = Button("Other", 0, 3);
            play = Button("Play", 0, 0);
            GameObject go = play.gameObject;
            Button2DR_Sprite sprite = go.AddComponent<Button2DR_Sprite>();
            shown = sprite.baseRenderer = go.AddComponent<SpriteRenderer>();
            shown.sprite = idle;
            sprite.defaultSprites.baseSprite = idle;
            sprite.defaultSprites.hoverSprite = hover;
            sprite.defaultSprites.clickedSprite = down;
            GameObject glow = new GameObject("Glow");
            glow.transform.parent = play.transform;
            Button2DR_ClickFlash clickFlash = go.AddComponent<Button2DR_ClickFlash>();
            flash = clickFlash.flashSprite = glow.AddComponent<SpriteRenderer>();
            clickFlash.flashTime = 0.5f;
            // The click's activation locks Other, so other.locked tells whether a click went
            // through.
            go.AddComponent<Button2DR_Activator>().activateOnClick.activator = Locker(other);
        });
        Host.LoadLevel("Menu");

        // The point (0.9, 0.4) lies just inside the button's right and top edges, so this frame
        // shows the hover sprite.
        Host.mousePosition = At(0.9f, 0.4f);
        Host.Frame();
        Assert.Same(hover, shown.sprite);
        // Pressing shows the clicked sprite, but neither the flash nor the activation happens yet;
        // both wait for the release.
        Mouse(true);
        Assert.Same(down, shown.sprite);
        Assert.Equal(0, flash.color.a);
        Assert.False(other.locked);
        Mouse(false);
        Assert.Same(hover, shown.sprite);
        // The flash starts at the release near full alpha, and the range allows a little fading in
        // that frame.
        Assert.InRange(flash.color.a, 0.9f, 1);
        Assert.True(other.locked);
        Assert.False(Button2DManager.manager.lockInput);

        // At x 1.1 the pointer is past the right edge at 1, so the hover ends, and the flash has
        // faded to 0 within the 30 frames.
        Host.mousePosition = At(1.1f, 0);
        Host.Frames(30);
        Assert.Same(idle, shown.sprite);
        Assert.Equal(0, flash.color.a);
    }

    [Fact]
    public void OnlyTheDeepestActiveButtonUnderThePointerTakesTheClickAndALockedOneBlocksIt()
    {
        Button2D back = null, front = null;
        Host.AddScene("Menu", () =>
        {
            Scene();
            // Back is 4x2 and front is the default 2x1, both at the origin, so the pointer there
            // is over both. Front's collisionDepth of 1 makes it the one that takes the click.
            back = Button("Back", 0, 0, 4, 2);
            front = Button("Front", 0, 0);
            front.collisionDepth = 1;
        });
        Host.LoadLevel("Menu");
        Host.mousePosition = At(0, 0);

        Mouse(true);
        Assert.True(front.clicked);
        Assert.False(back.clicked);
        Mouse(false);

        // Index 2 locks front, and the locked front still stops the click from reaching back.
        Locker(front).Activate(2, null);
        Assert.True(front.locked);
        Mouse(true);
        Assert.False(front.clicked || back.clicked);
        Mouse(false);

        // Once front is inactive it is skipped, and back takes the click.
        front.gameObject.SetActive(false);
        Mouse(true);
        Assert.True(back.clicked);
        Mouse(false);

        // Taken off and put back before the next frame, it still takes the click.
        Button2DManager.RemoveButton(back);
        Button2DManager.AddButton(back);
        Mouse(true);
        Assert.True(back.clicked);
    }

    [Fact]
    public void InputLockHoldsEveryButtonAndKeyUntilItsActivationCompletes()
    {
        Button2D play = null, other = null;
        Act_InputLock inputLock = null;
        Host.AddScene("Menu", () =>
        {
            Scene();
            other = Button("Other", 0, 3);
            play = Button("Play", 0, 0);
            play.gameObject.AddComponent<Button2DR_Activator>().activateOnClick.activator = Locker(other);
            play.gameObject.AddComponent<Button2DKey>().key = KeyCode.Return;
            Act_Move move = new GameObject("Panel").AddComponent<Act_Move>();
            move.moveSpeed = 5;
            move.movePoints.Add(new GameObject("Shown").transform);
            move.movePoints.Add(new GameObject("Hidden").transform);
            move.movePoints[1].position = new Vector3(0, 1, 0);
            inputLock = new GameObject("InputLock").AddComponent<Act_InputLock>();
            inputLock.activate.activator = move;
            inputLock.activate.activationIndex = 1;
        });
        Host.LoadLevel("Menu");
        Host.Frame();
        Host.mousePosition = At(0, 0);

        // Activating the lock raises the manager's input lock and starts the panel's move to y 1
        // at speed 5. Until that move reports, neither the mouse nor the Return key reaches Play.
        inputLock.Activate(0, null);
        Mouse(true);
        Assert.False(play.clicked);
        Mouse(false);
        Round.Press(KeyCode.Return);
        Assert.False(other.locked);

        // Ten more frames, added to those spent on the mouse and the key, let the move finish, and
        // that clears the lock.
        Host.Frames(10);
        Assert.False(Button2DManager.manager.lockInput);
        Mouse(true);
        Assert.True(play.clicked);
        Mouse(false);
        Assert.True(other.locked);
    }

    [Fact]
    public void KeyClicksItsButtonUnlessTheKeyIsLocked()
    {
        Button2D other = null;
        Button2DKey key = null;
        Host.AddScene("Game", () =>
        {
            Scene();
            other = Button("Other", 0, 3);
            Button2D pause = Button("Pause", 4, 3);
            key = pause.gameObject.AddComponent<Button2DKey>();
            key.key = KeyCode.Escape;
            Activation onClick = pause.gameObject.AddComponent<Button2DR_Activator>().activateOnClick;
            onClick.activator = Locker(other);
            onClick.activationIndex = 2;
        });
        Host.LoadLevel("Game");

        // The click activation uses index 2 on the locker: this first press locks Other, and the
        // last press below unlocks it.
        Round.Press(KeyCode.Escape);
        Assert.True(other.locked);
        // Index 1 locks the key itself, so this press is ignored and Other stays locked.
        key.Activate(1, null);
        Round.Press(KeyCode.Escape);
        Assert.True(other.locked);
        // Index 2 frees the key again, so its next press reaches the button.
        key.Activate(2, null);
        Round.Press(KeyCode.Escape);
        Assert.False(other.locked);
    }

    [Fact]
    public void TouchesPressAndReleaseButtonsOnMobile()
    {
        Button2D play = null, other = null;
        Host.AddScene("Menu", () =>
        {
            Scene();
            other = Button("Other", 0, 3);
            play = Button("Play", 0, 0);
            play.gameObject.AddComponent<Button2DR_Activator>().activateOnClick.activator = Locker(other);
        });
        // The platform is set before loading; on Android, the mouse press at the button's centre
        // below clicks nothing.
        Application.platform = RuntimePlatform.Android;
        Host.LoadLevel("Menu");
        Host.mousePosition = At(0, 0);
        Mouse(true);
        Assert.False(play.clicked);
        Mouse(false);

        Touch(0, 0, TouchPhase.Began);
        Assert.True(play.clicked);
        // The finger lifts at (3, -3), off the button, so the release neither keeps the button
        // clicked nor runs the click activation.
        Touch(3, -3, TouchPhase.Ended);
        Host.Frames(2);
        Assert.False(play.clicked);
        Assert.False(other.locked);

        // Lifted over the button, the finger ends its hover too.
        play.GetComponent<Button2DR_Activator>().activateOnHoverOff.activator = Locker(play);
        Touch(0, 0, TouchPhase.Began);
        // Lifted at (0.5, 0.2), inside the button, the release runs both the click activation,
        // which locks Other, and the hover-off one, which locks Play.
        Touch(0.5f, 0.2f, TouchPhase.Ended);
        Assert.True(other.locked);
        Assert.True(play.locked);
    }

    [Fact]
    public void SliderHandleFollowsThePressedPointerAlongItsTrackOnPCAndMobile()
    {
        Button2DR_Slider slider = null;
        Transform handle = null;
        Host.AddScene("Options", () =>
        {
            Scene();
            // The 4x1 button spans the track from x -2 to 2, so the percentage is (x + 2) / 4; for
            // example, x 1 gives 0.75.
            slider = Button("Volume", 0, 0, 4, 1).gameObject.AddComponent<Button2DR_Slider>();
            slider.pointA = new GameObject("Left").transform;
            slider.pointA.position = new Vector3(-2, 0, 0);
            slider.pointB = new GameObject("Right").transform;
            slider.pointB.position = new Vector3(2, 0, 0);
            slider.sliderHandle = handle = new GameObject("Handle").transform;
        });
        Host.LoadLevel("Options");

        Host.mousePosition = At(1, 0);
        Mouse(true);
        Host.Frame();
        Assert.Equal(0.75f, slider.sliderPercentage, 4);
        // With the pointer at (-1, 0.4), the handle goes to x -1 and stays on the track's y of 0.
        Host.mousePosition = At(-1, 0.4f);
        Host.Frame();
        Assert.Equal(new Vector3(-1, 0, 0), handle.position);
        // Held past the end and off the button, it stays at the end; it stops at the release.
        Host.mousePosition = At(3, 0);
        Host.Frames(3);
        Assert.Equal(1, slider.sliderPercentage, 4);
        Mouse(false);
        Host.mousePosition = At(-1, 0);
        Host.Frames(3);
        Assert.Equal(1, slider.sliderPercentage, 4);

        Application.platform = RuntimePlatform.IPhonePlayer;
        // On iPhone, a touch at x 0.5 gives (0.5 + 2) / 4 = 0.625 while the finger is down.
        Touch(0.5f, 0, TouchPhase.Began);
        Touch(0.5f, 0, TouchPhase.Stationary);
        Assert.Equal(0.625f, slider.sliderPercentage, 4);
        // After the finger lifts, a later move to x -1.5 leaves the handle at 0.5.
        Touch(0.5f, 0, TouchPhase.Ended);
        Touch(-1.5f, 0, TouchPhase.Moved);
        Assert.Equal(new Vector3(0.5f, 0, 0), handle.position);
    }

    [Fact]
    public void WheelOverTheScrollFieldScrollsTheListThroughItsSlider()
    {
        Transform list = null;
        Host.AddScene("Levels", () =>
        {
            Scene();
            // The scrollbar's slider runs from (0, 0) down to (0, -4).
            Button2DR_Slider slider = Button("Scrollbar", 4, 0, 1, 4).gameObject.AddComponent<Button2DR_Slider>();
            slider.pointA = new GameObject("Top").transform;
            slider.pointB = new GameObject("Bottom").transform;
            slider.pointB.position = new Vector3(0, -4, 0);
            slider.sliderHandle = new GameObject("Handle").transform;
            slider.moveHandleSpeed = 1000;
            // The 4x4 field at the origin covers x and y from -2 to 2. The wheel over it drives
            // the scrollbar's slider, and the ScrollField follows that slider to move the list
            // between (0, 0) and (0, 5).
            Button2DR_ScrollField field = Button("Field", 0, 0, 4, 4).gameObject.AddComponent<Button2DR_ScrollField>();
            field.adjustSlider = slider;
            field.wheelStrength = 10;
            ScrollField scroll = new GameObject("Scroll").AddComponent<ScrollField>();
            scroll.slider = slider;
            scroll.pointA = new GameObject("ListTop").transform;
            scroll.pointB = new GameObject("ListEnd").transform;
            scroll.pointB.position = new Vector3(0, 5, 0);
            scroll.scrollArea = list = new GameObject("List").transform;
        });
        Host.LoadLevel("Levels");

        // The point (1, 1) is inside the field, and one wheel step of -1 leaves the list at y -1.
        Host.mousePosition = At(1, 1);
        Host.Frame();
        Host.SetAxis("Mouse ScrollWheel", -1);
        Host.Frames(2);
        Assert.Equal(new Vector3(0, -1, 0), list.position);

        // The point (1, 3) is above the field's top edge at 2, so the same wheel step no longer
        // scrolls and the list stays at y -1.
        Host.mousePosition = At(1, 3);
        Host.Frames(2);
        Host.SetAxis("Mouse ScrollWheel", -1);
        Host.Frames(2);
        Assert.Equal(new Vector3(0, -1, 0), list.position);
    }
}
