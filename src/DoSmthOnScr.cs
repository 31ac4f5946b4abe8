using UnityEngine;

/// <summary>
/// A target that a button tells when it is pressed (doThis) and released (undoThis).
/// </summary>
public abstract class DoSmthOnScr : MonoBehaviour
{
    public abstract void doThis(int id);
    public abstract void undoThis(int id);
}
