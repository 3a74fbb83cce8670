/*
 * Checks sprite text layout. Load builds a one-line font that maps 'A' and 'B' to sprites 10 and
 * 20 wide, runs the given text setup inside the scene, and loads it. Drawn then reports each
 * enabled child renderer's sprite and local position. Each position is a character's left edge,
 * advancing by sprite width plus the horizontal hop, with the vertical hop as the step between
 * lines.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Job 31: bitmap text, one sprite per character, wrapped within its area and aligned.</summary>
public class SpriteTextTests : HostTest
{
    /// <summary>
    /// Widths 10 and 20 set every expected position below.
    /// </summary>
    readonly Sprite a = new Sprite("A", 10, 16), b = new Sprite("B", 20, 16);

    SpriteText Text(string name, string text, SpriteText.Alignment alignment, int lines, float width, Vector2 hop)
    {
        GameObject go = new GameObject(name);
        SpriteText spriteText = go.AddComponent<SpriteText>();
        // Finds the font created earlier in the same scene callback, so Text has to run after Load
        // builds it.
        spriteText.spriteTextData = Object.FindObjectOfType<SpriteTextData>();
        spriteText.charRenderer = go.AddComponent<SpriteRenderer>();
        // Red is set here to check that it is copied onto the child character renderers.
        spriteText.charRenderer.color = new Color(1, 0, 0);
        spriteText.text = text;
        spriteText.alignment = alignment;
        spriteText.lineCount = lines;
        spriteText.areaWidth = width;
        spriteText.hopDistance = hop;
        return spriteText;
    }

    void Load(System.Action texts)
    {
        Host.AddScene("hud", () =>
        {
            SpriteTextData font = new GameObject("Font").AddComponent<SpriteTextData>();
            font.lineDatas = new[] { new SpriteTextData.LineData { textLine = "AB", textSprites = new[] { a, b } } };
            texts();
        });
        Host.LoadLevel("hud");
    }

    // What is drawn: each shown character's sprite and local position.
    static List<string> Drawn(SpriteText text)
    {
        List<string> drawn = new List<string>();
        foreach (SpriteRenderer sr in text.GetComponentsInChildren<SpriteRenderer>())
        {
            // Only enabled renderers count, so hidden children left over from longer text are not
            // reported.
            if (sr.enabled)
                drawn.Add(sr.sprite.name + sr.transform.localPosition);
        }
        return drawn;
    }

    [Fact]
    public void CharactersAreLaidOutWrappedAndCutAtTheLastLine()
    {
        SpriteText text = null;
        Load(() => text = Text("Score", "AB?ABAB", SpriteText.Alignment.left, 2, 50, new Vector2(2, 12)));
        // The unknown '?' takes no room; B at 34 would pass the width of 50, so it opens line 2;
        // the last B would open a third line and is dropped.
        Assert.Equal(new List<string> { "A(0.0, 0.0, 0.0)", "B(12.0, 0.0, 0.0)", "A(34.0, 0.0, 0.0)",
            "B(0.0, -12.0, 0.0)", "A(22.0, -12.0, 0.0)" }, Drawn(text));
        Assert.Equal(new Color(1, 0, 0), text.transform.GetChild(0).GetComponent<SpriteRenderer>().color);

        // Changing the text reuses the existing child renderers: the count stays the same and
        // unused ones are hidden.
        int made = text.transform.childCount;
        text.text = "BA";
        // The new text is laid out on the next frame.
        Host.Frame();
        Assert.Equal(new List<string> { "B(0.0, 0.0, 0.0)", "A(22.0, 0.0, 0.0)" }, Drawn(text));
        Assert.Equal(made, text.transform.childCount);
    }

    [Fact]
    public void RightAndCentreAlignmentShiftTheLine()
    {
        SpriteText right = null, centre = null;
        Load(() =>
        {
            right = Text("Right", "AAB", SpriteText.Alignment.right, 1, 100, Vector2.zero);
            // A leading space takes a slot and no room.
            centre = Text("Centre", " AAB", SpriteText.Alignment.centre, 1, 100, Vector2.zero);
        });
        // Right alignment shifts the starts 0, 10, 20 by -20, so the last character starts at 0.
        Assert.Equal(new List<string> { "A(-20.0, 0.0, 0.0)", "A(-10.0, 0.0, 0.0)", "B(0.0, 0.0, 0.0)" }, Drawn(right));
        // Centre shifts by half that, -10, spreading the starts around 0; the leading space adds
        // no width.
        Assert.Equal(new List<string> { "A(-10.0, 0.0, 0.0)", "A(0.0, 0.0, 0.0)", "B(10.0, 0.0, 0.0)" }, Drawn(centre));
    }
}
