using UnityEngine;
using UnityEngine.UI;

public class URLButton : MonoBehaviour
{
    public static URLButton instance;


    string bundle;

    void Awake()
    {
        instance = this;
        bundle = Application.bundleIdentifier;
    }
    string companyName;
    void SetCompanyName()
    {
        // Example: "com.example.game" gives a prefix of "com.example". A bundle with fewer than
        // two dots is used whole, since IndexOf returns -1.
        int secondDot = bundle.IndexOf('.', bundle.IndexOf('.') + 1);
        // An unmatched prefix leaves companyName unchanged, which is null if no earlier call set
        // it.
        switch (secondDot < 0 ? bundle : bundle.Substring(0, secondDot))
        {
            case "com.evrotro":
                companyName = "Sample+Studio+One"; break;
            case "com.sellatia":
                companyName = "Sample+Studio+Two";  break;
            case "com.zalteza":
                companyName = "Sample+Studio+Three";  break;
            case "com.renvezo":
                companyName = "Sample+Studio+Four"; break;
            case "com.bridavan":
                companyName = "Sample+Studio+Five"; break;
        }
    }

    public void FreeGamesBtn()
    {
        SetCompanyName();
        if (Debug.isDebugBuild)
            Debug.Log(companyName);
        Application.OpenURL("market://search?q=pub:" + companyName);
    }

    public void RateUs()
    {
        if (Debug.isDebugBuild)
            Debug.Log(bundle);
        Application.OpenURL("market://details?id=" + bundle);
    }
}
