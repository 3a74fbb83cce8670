/*
 * Drives sound scenes through the test host. Each test builds its scene inside an AddScene
 * callback, with a camera, a button manager and a GameSoundManager whose player pool is sized by
 * Scene. It then loads the level, plays sounds through buttons, activators, music and ambience,
 * and steps frames to check volumes and pool use. Sounds are GameSound components whose private
 * play data and volume group are written by reflection. Playing finds the active pooled player by
 * clip name. Asserted volumes are products of clip volume, main volume and the chain of
 * VolumeGroups.
 */
using System.Collections.Generic;
using System.Reflection;
using Activators;
using Buttons2D;
using GameSounds;
using UnityEngine;
using Xunit;

/// <summary>Jobs 22-24: sound effects on the pooled players, music and ambience, volume groups and mute.</summary>
public class SoundTests : HostTest
{
    /// <summary>
    /// Set by Scene inside the scene callback, and read by the tests and by Playing after the level
    /// loads.
    /// </summary>
    GameSoundManager manager;

    // The scene's camera, button manager and sound manager with its player prefab.
    void Scene(int poolSize, int maxPoolSize)
    {
        // Template for the pooled players; it needs both an AudioSource and a GameSoundPlayer,
        // since tests read audioSource and gameObject from every pooled player.
        GameObject prefab;
        using (Host.Prefabs())
        {
            prefab = new GameObject("SoundPlayer");
            prefab.AddComponent<AudioSource>();
            prefab.AddComponent<GameSoundPlayer>();
        }
        new GameObject("Camera").AddComponent<Camera>();
        new GameObject("Buttons").AddComponent<Button2DManager>();
        manager = new GameObject("GameSounds").AddComponent<GameSoundManager>();
        // With poolSize 1 and maxPoolSize 2, the pool test shows players are added on demand up to
        // the limit, after which Play returns null.
        manager.soundPlayerPrefab = prefab;
        manager.poolSize = poolSize;
        manager.maxPoolSize = maxPoolSize;
    }

    /// <summary>
    /// Writes a private instance field by name; GetField returns null for a wrong or public name,
    /// so a mistyped name fails here with a NullReferenceException.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// The AudioSource only carries clip, volume and loop as play data; a null group leaves the
    /// sound under main volume alone, as the hover volume of 0.8 shows.
    /// </summary>
    static GameSound_Single Sound(string clip, float length, float volume, VolumeGroup group, bool loop = false)
    {
        GameObject go = new GameObject(clip);
        AudioSource data = go.AddComponent<AudioSource>();
        data.clip = new AudioClip(clip, length);
        data.volume = volume;
        data.loop = loop;
        GameSound_Single sound = go.AddComponent<GameSound_Single>();
        Set(sound, "_soundPlayData", data);
        Set(sound, "_volumeGroup", group);
        return sound;
    }

    /// <summary>
    /// Groups chain through parentGroup; the mute test relies on a parent's state reaching the
    /// groups under it.
    /// </summary>
    static VolumeGroup Group(string name, float volume, VolumeGroup parent)
    {
        VolumeGroup group = new GameObject(name).AddComponent<VolumeGroup>();
        group.volume = volume;
        group.parentGroup = parent;
        return group;
    }

    // A 2x1 button at the centre of the screen.
    static GameObject Button(string name)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
        go.AddComponent<Button2D>();
        return go;
    }

    /// <summary>
    /// Find yields null when no active player holds that clip, so the asserts that follow would
    /// then fail with a NullReferenceException.
    /// </summary>
    GameSoundPlayer Playing(string clip)
    {
        return manager.soundPlayerPool.Find(p => p.gameObject.activeSelf && p.audioSource.clip.name == clip);
    }

    [Fact]
    public void ButtonSoundsPlayOnPooledPlayersAtClipMainAndGroupVolume()
    {
        Host.AddScene("Menu", () =>
        {
            Scene(1, 2);
            VolumeGroup effects = Group("Effects", 0.5f, null);
            GameObject button = Button("Play");
            // Clip volume 0.5 in a 0.5 group, so with main volume 0.8 the click plays at 0.5 * 0.8
            // * 0.5 = 0.2.
            button.AddComponent<Button2DR_Sound>().onClickUpSound = Sound("click", 0.1f, 0.5f, effects);
            Act_SingleSound hover = new GameObject("HoverSound").AddComponent<Act_SingleSound>();
            hover.transform.position = new Vector3(3, 1, 0);
            hover.sound = Sound("hover", 1, 1, null);
            // Hovering fires the activator, which plays its sound at the activator's own position
            // (3, 1, 0) rather than the button's.
            button.AddComponent<Button2DR_Activator>().activateOnHover.activator = hover;
        });
        Host.LoadLevel("Menu");
        // Main volume is set after loading but before any sound plays, so both players pick it up
        // when they start.
        manager.mainVolume = 0.8f;
        Player.Click("Play");

        GameSoundPlayer hoverPlayer = Playing("hover"), clickPlayer = Playing("click");
        Assert.Equal(new Vector3(3, 1, 0), hoverPlayer.transform.position);
        Assert.Equal(0.8f, hoverPlayer.audioSource.volume, 4);
        Assert.Equal(0.5f * 0.8f * 0.5f, clickPlayer.audioSource.volume, 4);
        Assert.True(clickPlayer.audioSource.isPlaying);
        // Ten frames outlast the 0.1 click clip, whose player is then freed, but not the hover
        // clip of length 1.
        Host.Frames(10);
        Assert.False(clickPlayer.gameObject.activeSelf);
        Assert.True(hoverPlayer.gameObject.activeSelf);
    }

    [Fact]
    public void PoolGrowsToItsLimitDropsSoundsThenAndReusesFreedPlayers()
    {
        GameSound_Single shot = null, loop = null;
        Host.AddScene("Game", () =>
        {
            // The pool starts with one player and may grow to two.
            Scene(1, 2);
            shot = Sound("shot", 0.1f, 1, null);
            loop = Sound("engine", 0.1f, 1, null, true);
        });
        Host.LoadLevel("Game");

        // The looping engine takes the first player and the shot forces the pool to grow; a third
        // request finds both busy at the limit and gets null, so that sound is dropped.
        GameSoundPlayer first = loop.Play(), second = shot.Play();
        Assert.NotSame(first, second);
        Assert.Null(shot.Play());
        // Once the 0.1 shot ends, its player is deactivated and handed back on the next Play,
        // while the looping player stays active; the count stays 2, so no third player is made.
        Host.Frames(10);
        Assert.True(first.gameObject.activeSelf);
        Assert.False(second.gameObject.activeSelf);
        Assert.Same(second, shot.Play());
        Assert.Equal(2, manager.soundPlayerPool.Count);
    }

    [Fact]
    public void RandomSoundPicksClipsByTheirWeights()
    {
        GameSound_Random sound = null;
        Host.AddScene("Game", () =>
        {
            Scene(1, 1);
            GameObject go = new GameObject("Coin");
            AudioSource data = go.AddComponent<AudioSource>();
            sound = go.AddComponent<GameSound_Random>();
            Set(sound, "_soundPlayData", data);
            // Weights 1 and 3 give the rare clip a one-in-four chance, about 50 of 200 plays; the
            // range 30 to 70 leaves room for chance.
            Set(sound, "possibleSounds", new List<GameSound_Random.randomSound>
            {
                new GameSound_Random.randomSound { clip = new AudioClip("rare", 0.01f), chanceMult = 1 },
                new GameSound_Random.randomSound { clip = new AudioClip("common", 0.01f), chanceMult = 3 },
            });
        });
        Host.LoadLevel("Game");

        int rare = 0;
        for (int i = 0; i < 200; i++)
        {
            if (sound.Play().audioSource.clip.name == "rare")
                rare++;
            // With a single player, two frames let the 0.01 clip end and free it before the next
            // Play, which would otherwise get null.
            Host.Frames(2);
        }
        Assert.InRange(rare, 30, 70);
    }

    [Fact]
    public void MusicCrossFadesToANewTrackAndFadesOutOnStop()
    {
        Act_Music playA = null, playB = null;
        Host.AddScene("Game", () =>
        {
            Scene(2, 4);
            // The frame counts below measure this one-unit fade: 25 frames land about halfway
            // through it and 55 frames finish it.
            new GameObject("Music").AddComponent<MusicManager>().crossFadeTime = 1;
            playA = new GameObject("PlayA").AddComponent<Act_Music>();
            playA.music = Sound("themeA", 10, 1, null, true);
            playB = new GameObject("PlayB").AddComponent<Act_Music>();
            playB.music = Sound("themeB", 10, 1, null, true);
        });
        Host.LoadLevel("Game");

        // A track starts at zero and fades in; with no music group, full volume is the clip's 1.
        playA.Activate(0, null);
        GameSoundPlayer a = Playing("themeA");
        Assert.Equal(0, a.audioSource.volume);
        Host.Frames(25);
        Assert.InRange(a.audioSource.volume, 0.4f, 0.6f);
        Host.Frames(30);
        Assert.Equal(1, a.audioSource.volume);

        // Switching tracks fades the old one out while the new one fades in on a second player;
        // halfway both sit near 0.5, and once the fade ends the old player is freed.
        playB.Activate(0, null);
        Host.Frames(25);
        GameSoundPlayer b = Playing("themeB");
        Assert.InRange(a.audioSource.volume, 0.4f, 0.6f);
        Assert.InRange(b.audioSource.volume, 0.4f, 0.6f);
        Host.Frames(30);
        Assert.False(a.gameObject.activeSelf);
        Assert.Equal(1, b.audioSource.volume);

        // Asking for the track already playing starts no second player.
        playB.Activate(0, null);
        Assert.Single(manager.soundPlayerPool, p => p.gameObject.activeSelf);
        // Stopping starts a fade-out; reactivating ten frames in must bring player b back to full
        // volume, and a final stop fades it out and frees it.
        MusicManager.StopMusic();
        Host.Frames(10);
        playB.Activate(0, null);
        Host.Frames(55);
        Assert.Equal(1, b.audioSource.volume);
        MusicManager.StopMusic();
        Host.Frames(55);
        Assert.False(b.gameObject.activeSelf);
    }

    [Fact]
    public void MusicPlaysARandomTrackAtItsGroupVolumeSkipsAFullPoolAndLetsGoOfAnEndedTrack()
    {
        GameSound_Random jingle = null;
        GameSound_Single engine = null;
        Host.AddScene("Game", () =>
        {
            // One pooled player only, so music and the engine compete for it.
            Scene(1, 1);
            new GameObject("Music").AddComponent<MusicManager>().musicGroup = Group("Music", 0.5f, null);
            GameObject go = new GameObject("Jingle");
            jingle = go.AddComponent<GameSound_Random>();
            Set(jingle, "_soundPlayData", go.AddComponent<AudioSource>());
            Set(jingle, "possibleSounds", new List<GameSound_Random.randomSound>
            {
                new GameSound_Random.randomSound { clip = new AudioClip("jingle", 0.1f), chanceMult = 1 },
            });
            engine = Sound("engine", 1, 1, null, true);
        });
        Host.LoadLevel("Game");

        // The random jingle plays at its clip volume times the Music group's 0.5.
        MusicManager.PlayMusic(jingle, true);
        GameSoundPlayer player = Playing("jingle");
        Assert.Equal(0.5f, player.audioSource.volume, 4);
        // With the single player busy, the new theme gets no player and is skipped; the jingle,
        // only 0.1 long, ends within the ten frames.
        MusicManager.PlayMusic(Sound("theme", 10, 1, null, true), true);
        Host.Frames(10);
        // The engine receives the same player, so the music manager no longer holds the ended
        // jingle, and the later StopMusic leaves the engine playing.
        Assert.Same(player, engine.Play());
        MusicManager.StopMusic(true);
        Assert.True(player.audioSource.isPlaying);
    }

    [Fact]
    public void AmbienceLoopsFadesToItsLevelsAndPlaysRandomOneShotsWithoutRepeats()
    {
        AudioAmbience ambience = null;
        Host.AddScene("Game", () =>
        {
            Scene(1, 1);
            GameObject go = new GameObject("Ambience");
            AudioSource source = go.AddComponent<AudioSource>();
            source.volume = 0.8f;
            source.clip = new AudioClip("wind", 5);
            ambience = go.AddComponent<AudioAmbience>();
            // Level index 0 is full and index 1 is silent; the starting level gives 0.8 source
            // volume * 1 * 0.5 group = 0.4.
            ambience.volumeOptions.AddRange(new float[] { 1, 0 });
            ambience.fadeTime = 0.5f;
            ambience.volumeGroup = Group("Ambient", 0.5f, null);
            foreach (string clip in new[] { "bird", "frog", "owl" })
                ambience.randomSounds.Add(Sound(clip, 0.03f, 1, null));
            ambience.neverPlayLast = true;
            // A fixed 0.1 delay between one-shots, each 0.03 long, all on the one pooled player.
            ambience.randomDelayMin = ambience.randomDelayMax = 0.1f;
        });
        Host.LoadLevel("Game");
        Host.Frame();
        AudioSource wind = ambience.audio;
        Assert.True(wind.loop && wind.isPlaying);
        Assert.Equal(0.4f, wind.volume, 4);

        List<string> played = new List<string>();
        // A one-shot start is counted when the single player goes from free to active across one
        // frame.
        GameObject player = manager.soundPlayerPool[0].gameObject;
        for (int i = 0; i < 300; i++)
        {
            bool wasFree = !player.activeSelf;
            Host.Frame();
            if (wasFree && player.activeSelf)
                played.Add(manager.soundPlayerPool[0].audioSource.clip.name);
        }
        // Three hundred frames at that pace give roughly fifty one-shots; the range absorbs
        // per-frame timing.
        Assert.InRange(played.Count, 40, 65);
        SortedSet<string> pairs = new SortedSet<string>();
        for (int i = 1; i < played.Count; i++)
            pairs.Add(played[i - 1] + ">" + played[i]);
        // With neverPlayLast no clip follows itself, yet all six ordered pairs of different clips
        // turn up, so picks stay random among the others.
        Assert.Equal(new[] { "bird>frog", "bird>owl", "frog>bird", "frog>owl", "owl>bird", "owl>frog" }, pairs);

        // Switching to level 1 fades the loop to 0 within the 0.5 fade time, after which the
        // one-shots stop and the player is left free.
        ambience.Activate(1, null);
        Host.Frames(30);
        Assert.Equal(0, wind.volume);
        Host.Frames(20);
        Assert.False(player.activeSelf);
    }

    [Fact]
    public void AmbienceWithoutAGroupPlaysAtItsSourceVolumeAndLevel()
    {
        AudioSource wind = null;
        Host.AddScene("Game", () =>
        {
            Scene(1, 1);
            GameObject go = new GameObject("Ambience");
            wind = go.AddComponent<AudioSource>();
            wind.volume = 0.8f;
            // With no group, 0.8 source volume times level 0.5 gives 0.4.
            go.AddComponent<AudioAmbience>().volumeOptions.Add(0.5f);
        });
        Host.LoadLevel("Game");
        Host.Frame();
        Assert.Equal(0.4f, wind.volume, 4);
    }

    [Fact]
    public void SoundAdjustorKeepsItsBaseVolumeWhenReadOrSetBeforeStart()
    {
        AudioSource read = null, set = null;
        Host.AddScene("Menu", () =>
        {
            Scene(1, 1);
            read = new GameObject("Read").AddComponent<AudioSource>();
            read.volume = 0.8f;
            // Reading audioSource here, before Start, must not make the adjustor lose the 0.8 the
            // source was given.
            read.gameObject.AddComponent<GameSoundAdjustor>().audioSource.loop = true;
            set = new GameObject("Set").AddComponent<AudioSource>();
            // Setting originalVol before Start replaces the base volume, so this source ends at
            // 0.5.
            set.gameObject.AddComponent<GameSoundAdjustor>().originalVol = 0.5f;
            // An adjustor on an object without an AudioSource; the test only needs the scene to
            // load and run a frame beside it.
            new GameObject("NoSource").AddComponent<GameSoundAdjustor>();
        });
        Host.LoadLevel("Menu");
        Host.Frame();
        Assert.Equal(0.8f, read.volume, 4);
        Assert.Equal(0.5f, set.volume, 4);
    }

    [Fact]
    public void MuteButtonSilencesItsGroupAndTheGroupsUnderItUntilClickedAgain()
    {
        Sprite on = new Sprite("soundOn", 32, 32), off = new Sprite("soundOff", 32, 32);
        VolumeGroup effects = null;
        AudioSource jingle = null;
        Host.AddScene("Menu", () =>
        {
            Scene(1, 1);
            VolumeGroup all = Group("AllSound", 1, null);
            // Effects sits under AllSound, so muting AllSound must reach the jingle through
            // Effects.
            effects = Group("Effects", 0.5f, all);
            GameObject ui = new GameObject("Jingle");
            jingle = ui.AddComponent<AudioSource>();
            jingle.volume = 0.8f;
            // The adjusted jingle plays at 0.8 * 0.5 * 1 = 0.4.
            ui.AddComponent<GameSoundAdjustor>().volumeGroup = effects;

            GameObject button = Button("Mute");
            Button2DR_Sprite sprite = button.AddComponent<Button2DR_Sprite>();
            sprite.baseRenderer = button.AddComponent<SpriteRenderer>();
            sprite.defaultSprites.baseSprite = on;
            Button2DR_MuteVolume mute = button.AddComponent<Button2DR_MuteVolume>();
            mute.volumeGroup = all;
            // The mute response shows offSprites on the button's sprite response while muted and
            // the default sprites again afterwards.
            mute.buttonSpriteRenderer = sprite;
            mute.offSprites.baseSprite = off;
        });
        Host.LoadLevel("Menu");
        Host.Frame();
        Assert.Equal(0.4f, jingle.volume, 4);
        // Halving main volume takes effect at once, without a frame: 0.4 * 0.5 = 0.2.
        manager.mainVolume = 0.5f;
        Assert.Equal(0.2f, jingle.volume, 4);
        SpriteRenderer shown = Host.Find("Mute").GetComponent<SpriteRenderer>();

        Player.Click("Mute");
        Assert.Equal(0, jingle.volume);
        Assert.Same(off, shown.sprite);
        // A sound started while muted, in a group under the muted one, also plays at 0.
        Assert.Equal(0, Sound("beep", 1, 1, effects).Play().audioSource.volume);

        // Unmuting restores the product with the current main volume, 0.2.
        Player.Click("Mute");
        Assert.Equal(0.2f, jingle.volume, 4);
        Assert.Same(on, shown.sprite);
    }
}
