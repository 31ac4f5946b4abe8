using UnityEngine;

/// <summary>
/// A piano key: a tap sends its letter to the stage; goDown moves it out of the way.
/// </summary>
public class pianoScr : MonoBehaviour
{
    public string letter;
    public part33scr part;
    public float down = 3;

    private void OnMouseDown()
    {
        part.piano(letter);
    }

    public void goDown()
    {
        transform.position -= Vector3.up * down;
    }
}
