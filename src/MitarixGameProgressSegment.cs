/*
 * Progress segment with a gold renderer that the progress bar enables on gold levels.
 */
using UnityEngine;
using GameStuff;

public class MitarixGameProgressSegment : SRL_ProgressBarSegment 
{
    public SpriteRenderer goldRenderer;
}
