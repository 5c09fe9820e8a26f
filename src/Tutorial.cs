using UnityEngine;

/// <summary>
/// The tutorial steps passed so far; MobileController reads them and its timers set them.
/// </summary>
public class Tutorial : MonoBehaviour {
    public static bool FireT;
    public static bool ReloadT;
    public static bool CrouchT;
    public static bool ProneT;
}
