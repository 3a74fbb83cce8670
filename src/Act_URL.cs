/*
 * Opens the URL stored in the field when activated and completes immediately.
 */
using UnityEngine;

using Activators;

public class Act_URL : Activator {

    public string URL;

    protected override void OnActivate(int activationIndex) {

        Application.OpenURL(URL);

        Complete();
    }

    protected override void OnComplete() { }

    protected override void OnCancel() { }
}
