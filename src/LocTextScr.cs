/*
 * Sets this object's TextMesh text from a fixed table of keys and shows an unknown key as it
 * stands. The delayed form stores the key and shows it later through Invoke.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the line of a text key on this object's TextMesh, now or after a delay.
/// </summary>
public class LocTextScr : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance; keys match exactly, case included.
    /// </summary>
    private static Dictionary<string, string> table = new Dictionary<string, string>
    {
        { "text1_5", "Good. You touched nothing." },
        { "text1_6", "Pinch to zoom in as close as you can." },
        { "text1_7", "Now leave the game for a moment." },
        { "text1_8", "The pause fell apart. Walk on to the right." },
        { "text1_9", "You came back. Go on." },
        { "text1_16", "Turn the phone round to turn the dial." },
        { "text1_18", "The door is open." },
        { "text1_21", "Here they come." },
        { "text1_22", "Swipe over the circles to pop them." },
        { "text1_29", "Keep the button pressed." },
        { "text1_31", "Tilt the phone to steer." },
        { "text1_40", "Cover the light." },
        { "text1_41", "Let the light in." },
        { "text1_43", "Swipe it away before the time runs out." },
        { "text1_46", "Wrong. Once more." },
        { "text1_55", "Drag the panel to the right to take the key." },
        { "text1_63", "Something opened. Go and look." },
        { "text1_64", "Something is wrong with the game." },
        { "text1_65", "The buttons are gone. Find another way." },
        { "text1_66", "Keep going." },
        { "text1_67", "The icon is solid now. Climb on it." },
        { "3dot", "..." }
    };
    private string delayedKey;

    public void setText(string key)
    {
        string line;
        // Fallback example: setText with text1_99 shows text1_99 itself.
        if (!table.TryGetValue(key, out line))
            line = key;
        GetComponent<TextMesh>().text = line;
    }

    public void setText(string key, float seconds)
    {
        // Each call adds its own timer, but all share one stored key, so two calls before the
        // first delay ends show the second key twice.
        delayedKey = key;
        Invoke("showDelayed", seconds);
    }

    private void showDelayed()
    {
        setText(delayedKey);
    }
}
