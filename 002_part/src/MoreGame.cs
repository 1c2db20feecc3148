using UnityEngine;

/// <summary>
/// Holds the more-games popup as its first child.
/// </summary>
public class MoreGame : MonoBehaviour
{
    public static MoreGame instance;

    void Awake()
    {
        instance = this;
    }
}
