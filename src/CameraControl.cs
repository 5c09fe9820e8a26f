using UnityEngine;

/// <summary>
/// On the camera tagged MainCamera. It starts behind the player, in third person; MobileController
/// switches it to first person and back.
/// </summary>
public class CameraControl : MonoBehaviour {
    public bool thirdPersonActive = true;
}
