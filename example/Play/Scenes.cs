/*
 * Builds the game's "Menu" and "Level" scenes in code. Register first runs MakeAssets, which fills
 * the static fields with the shared objects (font, tiles, enemies, power-ups, popup, levels,
 * progress-bar pieces). It then hands BuildMenu and BuildLevel to the host as scene builders, to
 * run later when those scenes load. The builders assemble scene objects through small helpers
 * (Obj, Renderer, Text, Button, Mover, Activate) and point them at those static fields, so
 * MakeAssets must have run before either builder. The layer constants tie the tiles' colliders to
 * the bitmasks the enemies probe with.
 */
using System.Collections.Generic;
using UnityEngine;
using Activators;
using Buttons2D;
using DataLinks;
using GameLevels;
using GameStuff;
using TiledGame;

/// <summary>
/// The game's scenes, "Menu" and "Level", as the code that makes their objects with their
/// inspector values (the host's stand-in for Unity's scene files), and the assets they use. The
/// art is blank placeholder sprites; there are no sounds.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Field size in tiles; BuildLevel also derives the camera centre from it: (20 - 1) / 2 = 9.5
    /// across and -(14 - 1) / 2 = -6.5 down.
    /// </summary>
    public const int FieldWidth = 20;
    public const int FieldHeight = 14;
    /// <summary>
    /// Distinct layer indices: tiles and enemies are put on them, and the enemies' masks are built
    /// as 1 &lt;&lt; layer, so SolidLayer | LineLayer gives 256 + 512 = 768.
    /// </summary>
    const int SolidLayer = 8;
    const int LineLayer = 9;
    const int EnemyLayer = 10;
    /// <summary>
    /// Every glyph the font has a sprite for, in this order; on-screen texts are written in upper
    /// case so that each of their characters is found here.
    /// </summary>
    const string Characters = "0123456789+-:/%. ABCDEFGHIJKLMNOPQRSTUVWXYZ";

    /// <summary>
    /// Filled once by MakeAssets and read by the scene builders; a builder that ran before Register
    /// would find them null.
    /// </summary>
    static SpriteTextData font;
    public static BaseTile borderTile;
    public static BaseTile openTile;
    public static BaseTile fillTile;
    public static XonCreationTile lineTile;
    public static XonEnemy bouncer;
    public static XonEnemy wallHugger;
    public static List<XonPowerup> powerups;
    static ScorePopup scorePopup;
    static List<Level> levels;
    static GameObject separator;
    static MitarixGameProgressSegment segment;

    /// <summary>Makes the assets and registers the scenes, "Menu" first.</summary>
    public static void Register()
    {
        // MakeAssets runs inside the scope Host.Prefabs returns, and the using block disposes that
        // scope even if MakeAssets throws.
        using (Host.Prefabs())
        {
            MakeAssets();
        }
        // Only the builder delegates are stored here; neither scene is built until the host loads
        // it.
        Host.AddScene("Menu", BuildMenu);
        Host.AddScene("Level", BuildLevel);
    }

    /// <summary>
    /// Every generated sprite is 16 by 16 and carries the given name.
    /// </summary>
    static Sprite Blank(string name)
    {
        return new Sprite(name, 16, 16);
    }

    /// <summary>
    /// Appends the index to the name, so Frames("Left", 2) gives sprites "Left0" and "Left1".
    /// </summary>
    static List<Sprite> Frames(string name, int count)
    {
        List<Sprite> frames = new List<Sprite>();
        for (int i = 0; i < count; i++)
            frames.Add(Blank(name + i));
        return frames;
    }

    /// <summary>
    /// The position is set before parenting, so x and y are world coordinates at creation; under a
    /// parent at the origin they also equal the local offset, which the end popup's Pause button
    /// relies on.
    /// </summary>
    static GameObject Obj(string name, float x, float y, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        if (parent != null)
            go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// Passing enabled as false makes visuals that start hidden, such as fences, glows, flashes and
    /// the gold mark.
    /// </summary>
    static SpriteRenderer Renderer(GameObject go, bool enabled = true)
    {
        SpriteRenderer sr = go.AddComponent<SpriteRenderer>();
        sr.sprite = Blank(go.name);
        sr.enabled = enabled;
        return sr;
    }

    /// <summary>
    /// Reads the static font, so it works only once MakeAssets has set it; MakeAssets itself calls
    /// Text only after assigning font. One line in a 1000-wide area keeps each text on a single
    /// line.
    /// </summary>
    static SpriteText Text(string name, float x, float y, Transform parent = null, string text = "")
    {
        GameObject go = Obj(name, x, y, parent);
        SpriteText spriteText = go.AddComponent<SpriteText>();
        spriteText.charRenderer = go.AddComponent<SpriteRenderer>();
        spriteText.spriteTextData = font;
        spriteText.hopDistance = new Vector2(2, 20);
        spriteText.areaWidth = 1000;
        spriteText.lineCount = 1;
        spriteText.text = text;
        return spriteText;
    }

    /// <summary>
    /// The 2 by 1 box collider is what a click hits; Player.Click finds a button by its object
    /// name.
    /// </summary>
    static Button2D Button(string name, float x, float y, Transform parent = null)
    {
        GameObject go = Obj(name, x, y, parent);
        Renderer(go);
        go.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
        return go.AddComponent<Button2D>();
    }

    /// <summary>An Act_Move that puts the object at once on its first point (index 0) or its second (index 1).</summary>
    static Act_Move Mover(GameObject go, float x0, float y0, float x1, float y1)
    {
        // The two point objects get no parent and are named after the moved object, for example
        // "NextPoint0" and "NextPoint1".
        Act_Move move = go.AddComponent<Act_Move>();
        move.movePoints.Add(Obj(go.name + "Point0", x0, y0).transform);
        move.movePoints.Add(Obj(go.name + "Point1", x1, y1).transform);
        return move;
    }

    static Activation Activate(Activator activator, int index)
    {
        // The index is passed through as given, including the -1 BuildLevel uses for defeat.
        Activation activation = new Activation();
        activation.activator = activator;
        activation.activationIndex = index;
        return activation;
    }

    static Camera MakeCamera(float x, float y, float size)
    {
        GameObject go = Obj("Camera", x, y);
        // Obj placed the camera at z 0; it is set back to -10 here.
        go.transform.position = new Vector3(x, y, -10);
        Camera camera = go.AddComponent<Camera>();
        // Player.Click and Player.Show treat this size as half the visible height: size 5 shows 10
        // units, from y -5 to 5.
        camera.orthographicSize = size;
        return camera;
    }

    static void MakeAssets()
    {
        GameObject fontObject = new GameObject("Font");
        font = fontObject.AddComponent<SpriteTextData>();
        SpriteTextData.LineData line = new SpriteTextData.LineData();
        line.textLine = Characters;
        line.textSprites = new Sprite[Characters.Length];
        for (int i = 0; i < Characters.Length; i++)
            line.textSprites[i] = new Sprite("char" + Characters[i], Characters[i] == ' ' ? 8 : 16, 16);
        font.lineDatas = new SpriteTextData.LineData[] { line };

        // The border and fill tiles are built alike, solid and on SolidLayer, and differ only in
        // the border flag; the player's motion leaves fill behind, and XonGame counts it toward a
        // win.
        borderTile = Tile<BaseTile>("BorderTile", SolidLayer, true, true);
        borderTile.border = true;
        openTile = Tile<BaseTile>("OpenTile", 0, false, false);
        fillTile = Tile<BaseTile>("FillTile", SolidLayer, true, true);
        // The line tile is solid but not solidVisible and lies on its own layer, so bouncers
        // bounce off it while the wall hugger's hugLayer leaves it out.
        lineTile = Tile<XonCreationTile>("LineTile", LineLayer, true, false);
        lineTile.destructionDelay = 0.05f;
        lineTile.destructGroundSprite = Blank("LineBroken");

        XonFreeMotion freeMotion = Enemy<XonFreeMotion>("Bouncer");
        freeMotion.speed = 4;
        freeMotion.initialRandomAngleOffset = 10;
        freeMotion.visualFrenzyDistance = 0.2f;
        // Both SolidLayer and LineLayer: (1 << 8) | (1 << 9) = 768.
        freeMotion.bounceFrom = (1 << SolidLayer) | (1 << LineLayer);
        freeMotion.spawnTileType = openTile;
        bouncer = freeMotion;

        XonWallHugger hugger = Enemy<XonWallHugger>("WallHugger");
        hugger.speed = 3;
        hugger.checkDist = 0.1f;
        hugger.hitLayer = (1 << SolidLayer) | (1 << LineLayer);
        // SolidLayer only, 1 << 8 = 256: walls and fill, not the line.
        hugger.hugLayer = 1 << SolidLayer;
        hugger.spawnTileType = openTile;
        wallHugger = hugger;

        XonP_PlayerSpeed speed = Powerup<XonP_PlayerSpeed>("SpeedUp");
        speed.speedMult = 1.5f;
        speed.duration = 6;
        speed.pickUpFlash = new Color(0, 1, 0);
        XonP_EnemySpeed slow = Powerup<XonP_EnemySpeed>("SlowDown");
        slow.speedMult = 0.4f;
        slow.duration = 6;
        slow.edgeFadeColor = new Color(0, 0, 1, 0.5f);
        XonP_SuperMode super = Powerup<XonP_SuperMode>("Super");
        super.duration = 6;
        super.pickUpFlash = new Color(1, 1, 0);
        // The spawner in BuildLevel copies this list, in the order speed, slow, super.
        powerups = new List<XonPowerup> { speed, slow, super };

        GameObject popup = new GameObject("ScorePopup");
        scorePopup = popup.AddComponent<ScorePopup>();
        scorePopup.lifeTime = 1;
        scorePopup.scaleUpTime = 0.2f;
        scorePopup.constantVelocity = new Vector3(0, 1, 0);
        // The popup's text is a child of the popup, so the ScorePopupManager pool in BuildLevel
        // copies it along with the popup.
        scorePopup.text = Text("PopupText", 0, 0, popup.transform);

        levels = new List<Level>();
        for (int i = 0; i < 3; i++)
        {
            // Three levels, all loading the "Level" scene; only the first starts unlocked, and
            // each has an unlockCount of 1.
            XonLevel level = new GameObject("Level" + (i + 1)).AddComponent<XonLevel>();
            level.sceneName = "Level";
            level.unlockCount = 1;
            level.unlocked = i == 0;
            levels.Add(level);
        }
        // The last level brings a second bouncer.
        ((XonLevel)levels[2]).spawnEnemies = new List<XonEnemy> { bouncer, bouncer, wallHugger };

        // Separator and segment serve the menu's progress bar as prefabs; the segment's gold child
        // starts hidden.
        separator = new GameObject("Separator");
        Renderer(separator);
        GameObject segmentObject = new GameObject("Segment");
        segment = segmentObject.AddComponent<MitarixGameProgressSegment>();
        segment.segmentRenderer = Renderer(segmentObject);
        segment.goldRenderer = Renderer(Obj("Gold", 0, 0, segmentObject.transform), false);
    }

    /// <summary>A tile prefab: solid tiles carry a collider on their layer for the enemies' probes.</summary>
    static T Tile<T>(string name, int layer, bool solid, bool solidVisible) where T : BaseTile
    {
        GameObject go = new GameObject(name);
        // The layer is set on the object before its collider is added, so the collider sits on the
        // tile's layer; only solid tiles get one, so the open tile has none.
        go.layer = layer;
        Renderer(go);
        if (solid)
            go.AddComponent<BoxCollider2D>().size = new Vector2(1, 1);
        T tile = go.AddComponent<T>();
        tile.solid = solid;
        tile.solidVisible = solidVisible;
        // The line tile alone gets XonCreationVisual; every other tile gets a plain XonTileVisual,
        // each with a hidden fence child.
        XonTileVisual visual = typeof(T) == typeof(XonCreationTile) ? go.AddComponent<XonCreationVisual>() : go.AddComponent<XonTileVisual>();
        visual.fenceRenderer = Renderer(Obj("Fence", 0, 0, go.transform), false);
        return tile;
    }

    static T Enemy<T>(string name) where T : XonEnemy
    {
        GameObject go = new GameObject(name);
        // Enemy bodies sit on their own layer, apart from the two masks above; their colliders are
        // triggers with a radius of 0.4.
        go.layer = EnemyLayer;
        CircleCollider2D collider = go.AddComponent<CircleCollider2D>();
        collider.radius = 0.4f;
        collider.isTrigger = true;
        SpriteAnimator walk = go.AddComponent<SpriteAnimator>();
        walk.frameRenderer = Renderer(go);
        MitarixEnemyVisuals visuals = go.AddComponent<MitarixEnemyVisuals>();
        visuals.walkAnimator = walk;
        visuals.shadeRenderer = Renderer(Obj("Shade", 0, 0, go.transform));
        visuals.leftAnimation = Frames(name + "Left", 2);
        visuals.rightAnimation = Frames(name + "Right", 2);
        visuals.leftAnimationDead = Frames(name + "DeadLeft", 2);
        visuals.rightAnimationDead = Frames(name + "DeadRight", 2);
        // The enemy component is added after its visuals, so the reference can be set at once;
        // each death and respawn takes 1 and a kill scores 100.
        T enemy = go.AddComponent<T>();
        enemy.visuals = visuals;
        enemy.deathTime = 1;
        enemy.respawnTime = 1;
        enemy.score = 100;
        go.AddComponent<XonPlayerKill>();
        // Fill inhibitors where the body covers, so that the pocket the enemy stands in stays open
        // even with its centre on a wall's edge, where the wall hugger keeps it.
        for (int i = 0; i < 4; i++)
            Obj("Inhibitor", i < 2 ? -0.25f : 0.25f, i % 2 == 0 ? -0.25f : 0.25f, go.transform).AddComponent<XonFillInhibitor>();
        // The loop above leaves four inhibitor children, one per quadrant: i = 0 to 3 give (-0.25,
        // -0.25), (-0.25, 0.25), (0.25, -0.25) and (0.25, 0.25).
        return enemy;
    }

    static T Powerup<T>(string name) where T : XonPowerup
    {
        GameObject go = new GameObject(name);
        Renderer(go);
        CircleCollider2D collider = go.AddComponent<CircleCollider2D>();
        collider.radius = 0.4f;
        collider.isTrigger = true;
        T powerup = go.AddComponent<T>();
        // Every power-up scores 50, lasts 10, and shows a banner sprite named after it for 2.
        powerup.score = 50;
        powerup.lifeTime = 10;
        powerup.notificationSprite = Blank(name + "Banner");
        powerup.notificationTime = 2;
        return powerup;
    }

    static void BuildMenu()
    {
        // With the camera at the origin and size 5, objects parked at y 100 or 1000 lie outside
        // the view, and Player.Show and Click skip them until they move in.
        MakeCamera(0, 0, 5);

        GameObject meta = Obj("MetaGame", 0, 0);
        GameMode_Mitarix mode = meta.AddComponent<GameMode_Mitarix>();
        // The mode's scene is this menu: the mode starts here and stays current in it (so that the
        // completion UI can announce a finished campaign), and a run's quit or end comes back here.
        mode.startingModeScene = "Menu";
        mode.keepPlaythroughActive = true;
        mode.savePlaythrough = true;
        // Key under which the run is saved, with savePlaythrough set.
        mode.persistanceKey = "run";
        mode.firstLevelAchievement.id = "first_level";
        mode.firstGoldAchievement.id = "first_gold";
        mode.completionAchievement.id = "completion";
        mode.goldCompletionAchievement.id = "gold_completion";
        mode.totalFillingAchievement.id = "total_filling";
        // The meta game's main menu is this same scene, and the mode above is registered with it.
        BaseMetaGame metaGame = meta.AddComponent<BaseMetaGame>();
        metaGame.mainMenuScene = "Menu";
        metaGame.AddGameMode(mode);

        GameObject levelObject = Obj("Levels", 0, 0);
        LevelManager levelManager = levelObject.AddComponent<LevelManager>();
        // A copy of the static list holding the same Level objects, so changing this list leaves
        // the static one as it was.
        levelManager.levelData = new List<Level>(levels);
        levelManager.persistence = levelObject.AddComponent<MitarixLevelsPersistence>();

        Obj("Buttons", 0, 0).AddComponent<Button2DManager>();
        Obj("Back", 0, 0).AddComponent<MobileESC>();

        // The three run buttons stand in a column at y 1.5, 0 and -1.5.
        PlayButton("NewRun", 0, 1.5f, ScoreRunPlayButton.mode.startNewGame);
        PlayButton("Continue", 0, 0, ScoreRunPlayButton.mode.continueGame);
        HighscoreSubmitButton submit = Button("SubmitScore", 0, -1.5f).gameObject.AddComponent<HighscoreSubmitButton>();
        submit.leaderboard.id = "highscores";
        HighscoreUI highscore = Obj("Highscore", 3, 3).AddComponent<HighscoreUI>();
        highscore.highscoreText = Text("HighscoreText", 3, 3);
        highscore.gameModeHighscore = 0;

        // Bar from x -4 to 4 at y -3.5, drawn with the separator and segment made in MakeAssets.
        GameObject bar = Obj("ProgressBar", 0, -3.5f);
        MitarixGameProgressBar progress = bar.AddComponent<MitarixGameProgressBar>();
        progress.seperatorPrefab = separator;
        progress.segmentPrefab = segment;
        progress.segmentHeight = 0.5f;
        progress.pointA = Obj("BarStart", -4, -3.5f, bar.transform).transform;
        progress.pointB = Obj("BarEnd", 4, -3.5f, bar.transform).transform;
        progress.neverColor = new Color(0.3f, 0.3f, 0.3f);
        progress.playedColor = new Color(0.6f, 0.6f, 0.6f);
        progress.completedColor = new Color(0, 1, 0);
        progress.goldColor = new Color(1, 0.8f, 0);

        // The texts' moves come first: each goes to its first point in its Start, before the UI's
        // Start moves the announced one on. Each announcement's score moves in with its text, beside it
        // rather than in it, as a sprite text clears its children when it lays out.
        GameObject completedGroup = Obj("CompletedGroup", 0, 100);
        Text("Completed", 0, 100, completedGroup.transform, "GAME COMPLETED");
        // One unit under its title, so it rides in with the group.
        SpriteText completionScore = Text("CompletionScore", 0, 99, completedGroup.transform);
        // Point 0 is the parked place at y 100, point 1 is on screen at y 3; the completion UI
        // below calls index 1.
        Act_Move completed = Mover(completedGroup, 0, 100, 0, 3);
        GameObject goldGroup = Obj("GoldGroup", 0, 100);
        Text("GoldCompleted", 0, 100, goldGroup.transform, "ALL GOLD");
        SpriteText goldScore = Text("GoldCompletionScore", 0, 99, goldGroup.transform);
        Act_Move gold = Mover(goldGroup, 0, 100, 0, 3);
        MitarixGameCompletionUI completionUI = Obj("Completion", 0, 0).AddComponent<MitarixGameCompletionUI>();
        completionUI.onAnnounceCompletion = Activate(completed, 1);
        completionUI.onAnnounceGoldCompletion = Activate(gold, 1);
        // Completion first, then gold.
        completionUI.completionScoreTexts.Add(completionScore);
        completionUI.completionScoreTexts.Add(goldScore);
    }

    /// <summary>A run button: its click activation (a move with no points, done at once) starts or continues the run.</summary>
    static void PlayButton(string name, float x, float y, ScoreRunPlayButton.mode playMode)
    {
        GameObject go = Button(name, x, y).gameObject;
        ScoreRunPlayButton play = go.AddComponent<ScoreRunPlayButton>();
        play.playMode = playMode;
        // The Act_Move has no points; index 0 is passed.
        play.activateOnClick = Activate(go.AddComponent<Act_Move>(), 0);
    }

    static void BuildLevel()
    {
        float centreX = (FieldWidth - 1) / 2f, centreY = -(FieldHeight - 1) / 2f;
        // Size 9 shows 18 units, from y -15.5 to 2.5 around the centre at -6.5.
        MakeCamera(centreX, centreY, 9);
        // -6.5 + 8 = 1.5, one unit under the view's top edge; the HUD row sits there.
        float top = centreY + 8;

        GameObject fieldObject = Obj("Field", 0, 0);
        TiledField field = fieldObject.AddComponent<TiledField>();
        field.width = FieldWidth;
        field.height = FieldHeight;
        field.standardData = fieldObject.AddComponent<GeneratorData>();
        field.standardData.borderTile = borderTile;
        field.standardData.openTile = openTile;

        GameObject playerObject = Obj("Player", 0, 0);
        // Scaled to 0.4 with a collider radius of 1; normalCollisionSize 1 and superCollisionSize
        // 2 are given in the same units.
        playerObject.transform.localScale = new Vector3(0.4f, 0.4f, 1);
        CircleCollider2D playerCollider = playerObject.AddComponent<CircleCollider2D>();
        playerCollider.radius = 1;
        playerCollider.isTrigger = true;
        SpriteAnimator walk = playerObject.AddComponent<SpriteAnimator>();
        walk.frameRenderer = Renderer(playerObject);
        XonPlayer player = playerObject.AddComponent<XonPlayer>();
        player.playerCollider = playerCollider;
        player.normalCollisionSize = 1;
        player.superCollisionSize = 2;
        player.safeZoneDistance = 4;
        player.superModeWarnTime = 2;
        XonPlayerMotion motion = playerObject.AddComponent<XonPlayerMotion>();
        motion.speed = 8;
        // Moving across open ground leaves line tiles, which the motion turns into fill tiles.
        motion.creationTile = lineTile;
        motion.solidTile = fillTile;
        playerObject.AddComponent<XonPlayerInput>();
        playerObject.AddComponent<XonPowerupPicker>();
        XonPlayerVisuals visuals = playerObject.AddComponent<XonPlayerVisuals>();
        visuals.animator = walk;
        GameObject death = Obj("PlayerDeath", 0, 0, playerObject.transform);
        visuals.deathAnimation = death.AddComponent<SpriteAnimator>();
        visuals.deathAnimation.frameRenderer = Renderer(death, false);
        visuals.deathAnimation.frames = Frames("Death", 6);
        visuals.superGlow = Renderer(Obj("SuperGlow", 0, 0, playerObject.transform), false);
        visuals.warningFlashSprite = Renderer(Obj("Warning", 0, 0, playerObject.transform), false);
        visuals.warningSuperFlashTime = 0.5f;
        visuals.warningSuperFlashFadeSpeed = 2;
        visuals.leftAnimation = Frames("Left", 2);
        visuals.rightAnimation = Frames("Right", 2);
        visuals.upAnimation = Frames("Up", 2);
        visuals.downAnimation = Frames("Down", 2);
        visuals.leftSuperAnimation = Frames("SuperLeft", 2);
        visuals.rightSuperAnimation = Frames("SuperRight", 2);
        visuals.upSuperAnimation = Frames("SuperUp", 2);
        visuals.downSuperAnimation = Frames("SuperDown", 2);
        visuals.leftSuperWarning = Frames("WarnLeft", 2);
        visuals.rightSuperWarning = Frames("WarnRight", 2);
        visuals.upSuperWarning = Frames("WarnUp", 2);
        visuals.downSuperWarning = Frames("WarnDown", 2);

        XonEnemySpawner spawner = Obj("Enemies", 0, 0).AddComponent<XonEnemySpawner>();
        // The level scene always spawns one bouncer and one wall hugger here; the third level's
        // own list is set on its XonLevel in MakeAssets.
        spawner.spawnEnemies = new List<XonEnemy> { bouncer, wallHugger };
        Obj("RoomFiller", 0, 0).AddComponent<XonRoomFiller>();
        Obj("MotionMaster", 0, 0).AddComponent<XonMotionMaster>();

        // The HUD texts are given world x 0, 4, 8, 12, 16 and 18 along y = top; they keep those
        // places whatever the HUD's own position.
        GameObject hud = Obj("HUD", centreX, top);
        SpriteText score = Text("Score", 0, top, hud.transform);
        IncrScoreUI scoreUI = score.gameObject.AddComponent<IncrScoreUI>();
        scoreUI.showText = score;
        scoreUI.instant = true;
        Obj("Lives", 0, 0, hud.transform).AddComponent<XonGameLives>().lifeText.Add(Text("LivesText", 4, top, hud.transform));
        Obj("Percentage", 0, 0, hud.transform).AddComponent<XonPercentageShow>().sprtText = Text("PercentText", 8, top, hud.transform);
        Obj("Time", 0, 0, hud.transform).AddComponent<XonShowTime>().timeText = Text("TimeText", 12, top, hud.transform);
        Obj("LevelNumber", 0, 0, hud.transform).AddComponent<LevelIndicator>().levelText = Text("LevelText", 16, top, hud.transform);
        Obj("Highscore", 0, 0, hud.transform).AddComponent<HighscoreUI>().highscoreText = Text("HighscoreText", 18, top, hud.transform);

        GameObject gameObject = Obj("Game", 0, 0);
        XonGame game = gameObject.AddComponent<XonGame>();
        // A win needs 80 percent fill, with border tiles ignored in the count.
        game.winTile = fillTile;
        game.ignoreTiles.Add(borderTile);
        game.winPercentage = 80;
        SpriteText pressStart = Text("PressStart", centreX, centreY, null, "PRESS SPACE");
        XonLevelStarter starter = Obj("LevelStarter", 0, 0).AddComponent<XonLevelStarter>();
        starter.inputDelay = 0.5f;
        starter.checkKeys.Add(KeyCode.Space);
        starter.checkKeys.Add(KeyCode.Return);
        // Start moves the prompt to its second point, (1000, 1000), out of view.
        starter.onStart = Activate(Mover(pressStart.gameObject, centreX, centreY, 1000, 1000), 1);

        GameObject banner = Obj("PowerupBanners", centreX, top);
        XonPowerupShow show = Obj("PowerupBanner", centreX, top - 2, banner.transform).AddComponent<XonPowerupShow>();
        show.gameObject.AddComponent<SpriteRenderer>();
        show.moveSpeed = 10;
        XonPowerupSpawner powerupSpawner = Obj("Powerups", 0, 0).AddComponent<XonPowerupSpawner>();
        powerupSpawner.spawnPowerups = new List<XonPowerup>(powerups);
        powerupSpawner.powerupShower = show;
        powerupSpawner.initialDelayMin = 5;
        powerupSpawner.initialDelayMax = 10;
        powerupSpawner.delayMin = 10;
        // The first power-up comes after 5 to 10, and each later one after 10 to 20.
        powerupSpawner.delayMax = 20;

        GameObject effectsObject = Obj("Effects", centreX, centreY);
        MitarixPowerupEffects effects = effectsObject.AddComponent<MitarixPowerupEffects>();
        effects.fadeEdgeEffect = Renderer(Obj("FadeEdge", centreX, centreY, effectsObject.transform), false);
        effects.flashEffect = Renderer(Obj("Flash", centreX, centreY, effectsObject.transform), false);
        effects.fadeEdgeOutTime = 1;
        effects.flashTime = 0.5f;
        effects.expectedResolution = new Vector2(1024, 768);

        ScorePopupManager popups = Obj("ScorePopups", 0, 0).AddComponent<ScorePopupManager>();
        // The score popup made in MakeAssets serves as the pool's prefab.
        popups.poolPrefab = scorePopup.gameObject;

        GameObject popupObject = Obj("EndPopup", 0, 0);
        MitarixEndGamePopup endPopup = popupObject.AddComponent<MitarixEndGamePopup>();
        // The end texts stand one unit apart, from y 0 down to -6, under the popup, which starts
        // at the origin.
        endPopup.timeText = Text("EndTime", 0, 0, popupObject.transform);
        endPopup.scoreText = Text("EndScore", 0, -1, popupObject.transform);
        endPopup.highscoreText = Text("EndHighscore", 0, -2, popupObject.transform);
        endPopup.progressionIndexText = Text("EndLevel", 0, -3, popupObject.transform);
        endPopup.livesLostText = Text("EndLivesLost", 0, -4, popupObject.transform);
        endPopup.perfectionObject = Text("Perfect", 0, -5, popupObject.transform, "PERFECT").gameObject;
        endPopup.highScoreObject = Text("NewHighscore", 0, -6, popupObject.transform, "NEW HIGHSCORE").gameObject;
        // The popup rests a screen below its place with the round's Pause button on its top edge, in
        // the HUD: as the round ends it slides up, taking Pause out of view. Next comes in on a win.
        // (The popup is made at the origin, so Pause's place is given from the popup's resting point.)
        float restX = centreX - 4, restY = centreY - 16;
        // restX = 9.5 - 4 = 5.5 and restY = -6.5 - 16 = -22.5; point 1 is (5.5, -2.5), on screen.
        Act_Move popupMove = Mover(popupObject, restX, restY, centreX - 4, centreY + 4);
        // Local offset (9.5 - 6 - 5.5, 1.5 - 0.5 + 22.5) = (-2, 23.5): at rest this puts Pause at
        // (3.5, 1), in the HUD, and with the popup up at y -2.5 it moves to y 21, out of view.
        GameButton(Button("Pause", centreX - 6 - restX, top - 0.5f - restY, popupObject.transform), BaseGame.GameStateChange.pauseToggle);
        // Quit has no parent, so it stays at (6.5, 1) whatever the popup does.
        GameButton(Button("Quit", centreX - 3, top - 0.5f), BaseGame.GameStateChange.quit);
        Button2D next = Button("Next", 1000, 1000);
        GameButton(next, BaseGame.GameStateChange.next);
        Act_Toggle ending = Obj("Ending", 0, 0).AddComponent<Act_Toggle>();
        // Toggle index 0 parks the popup on entry and lifts it on exit; index 1 brings Next to
        // (9.5, -10.5) on entry.
        ending.toggleIndexes.Add(new Act_Toggle.ToggleIndex { onEnterIndex = Activate(popupMove, 0), onExitIndex = Activate(popupMove, 1) });
        ending.toggleIndexes.Add(new Act_Toggle.ToggleIndex { onEnterIndex = Activate(Mover(next.gameObject, 1000, 1000, centreX, centreY - 4), 1) });
        // Setup activates index 0, victory index 1 and defeat -1, all on the same toggle.
        game.responses.activateOnSetup = Activate(ending, 0);
        game.responses.activateOnVictory = Activate(ending, 1);
        game.responses.activateOnDefeat = Activate(ending, -1);

        Obj("Cheats", 0, 0).AddComponent<MitarixCheats>().enableCheats = true;
        Obj("BackKey", 0, 0).AddComponent<MobileESCGame>();
        GameObject tutorialObject = Obj("Tutorial", centreX, centreY - 3);
        MitarixTutorial tutorial = tutorialObject.AddComponent<MitarixTutorial>();
        tutorial.tutorialStepTime = 1;
        tutorial.tutorialSteps.Add(Text("TutorialSwipe", centreX, centreY - 3, tutorialObject.transform, "SWIPE TO MOVE").gameObject);
        tutorial.tutorialSteps.Add(Text("TutorialFill", centreX, centreY - 3, tutorialObject.transform, "CLOSE AREAS TO FILL").gameObject);
        // Only the first tutorial step starts active; the second is switched off here.
        tutorial.tutorialSteps[1].SetActive(false);
    }

    static void GameButton(Button2D button, BaseGame.GameStateChange change)
    {
        // Adds a GameButton carrying the given state change; Pause, Quit and Next each get one.
        button.gameObject.AddComponent<GameButton>().gameStateChange = change;
    }
}
