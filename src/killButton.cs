using UnityEngine;

/// <summary>
/// Hides itself outside development builds, so it only shows during debugging.
/// </summary>
public class killButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if (!Debug.isDebugBuild)
        {
            gameObject.SetActive(false);
        }
    }
}
