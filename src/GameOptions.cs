using UnityEngine;

/// <summary>
/// Game options: keeps whether the game is paused; while paused the player takes no input.
/// </summary>
public class GameOptions : MonoBehaviour
{
    public bool pausat;

    public bool EstaPausat()
    {
        return pausat;
    }
}
