/*
 * Turns on-screen button events into held-input flags that other components can read, and switches
 * the camera and player model between first- and third-person views around firing. UI callbacks
 * such as Firing, Reloading and Jump set the flags. Update ends the tutorial fire step and, in the
 * Windows editor only, maps mouse and keys onto the same state. The tutorial stage is kept in
 * PlayerPrefs under "Tutorial", and coroutines set static Tutorial flags two seconds after the
 * matching action.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MobileController : MonoBehaviour {
    public bool fireHold;
    public bool zoomHold;
    public bool reloadPress;
    public bool jumpHold;
    public bool jumpPress;
    public bool crouchHold;
    public bool proneHold;
    public bool sprintHold;
    public bool grenadeHold;
    /// <summary>
    /// Static, so every instance shares it. Firing sets it, and Update clears it when it ends the
    /// tutorial fire step.
    /// </summary>
    public static bool shouldAttack = false;

    public bool GunToThirdPerson = false;

    public CameraControl camCtrl;
    public Toggle PlateState;
    public Button Shooting;
    public GameObject PlayerModel;

    void Start() {
        fireHold = false;
        zoomHold = false;
        reloadPress = false;
        jumpHold = false;
        // Callbacks that use camCtrl depend on this lookup, so the MainCamera-tagged object must
        // carry a CameraControl.
        camCtrl = GameObject.FindWithTag("MainCamera").GetComponent<CameraControl>();
     }

    void Update() {
        if (Tutorial.FireT)
        {
            if (fireHold)
            {
                // Runs once the FireT coroutine has flagged the step, and only while the stage is
                // 1. Clearing shouldAttack means one press is cancelled once, and the view returns
                // to third person.
                if (shouldAttack && PlayerPrefs.GetInt("Tutorial") == 1)
                {
                    fireHold = false;
                    shouldAttack = false;
                    camCtrl.thirdPersonActive = true;
                    PlayerModel.SetActive(true);
                }
            }
        }

        // Later checks overwrite earlier ones in the same frame. For example, with the mouse and W
        // both held, the W branch runs last and leaves third person on with the model shown.
        if (Application.platform == RuntimePlatform.WindowsEditor) {
        
            if (Input.GetMouseButton(0)) {
                camCtrl.thirdPersonActive = false;
                PlayerModel.SetActive(false);
            }
            else
            {
                camCtrl.thirdPersonActive = true;
                PlayerModel.SetActive(true);
            }
                 if (Input.GetKey(KeyCode.Q))
            {
                camCtrl.thirdPersonActive = false;
                PlayerModel.SetActive(false);
            }
            if (Input.GetKey(KeyCode.W)) {
            
                fireHold = false;
               camCtrl.thirdPersonActive = true;
                PlayerModel.SetActive(true);
        }
            // When k is neither held nor just released, sprintHold keeps its value, so the Sprint
            // button still works in the editor.
            if (Input.GetKey("k")) { sprintHold = true; } else if (Input.GetKeyUp("k")) { sprintHold = false; }
        }
    }

    public void Firing(bool isShooting) {


        // While the PlateState toggle is on, a press takes the release branch and only shows the
        // model.
        if (isShooting && !PlateState.isOn)
        {
                camCtrl.thirdPersonActive = false;
                fireHold = true;
                shouldAttack = true;
                PlayerModel.SetActive(false);
                GunToThirdPerson = false;
                // Each press made before FireT is set starts another coroutine.
                if (PlayerPrefs.GetInt("Tutorial") == 1 && !Tutorial.FireT)
                {
                  StartCoroutine(FireT());
                }
        } else {
            fireHold = false;
            PlayerModel.SetActive(true);
        }
    }
    /// <summary>
    /// Each call flips the flag, so one tap turns zoom on and the next turns it off.
    /// </summary>
    public void Zooming() {
        if (zoomHold)
        {
            zoomHold = false;
        }
        else { zoomHold = true; }
    }
    public void Reloading(bool reloading) {
        if (reloading) {
              reloadPress = true;
            // The reload press schedules the crouch step, which also moves the tutorial stage to 2.
            if (PlayerPrefs.GetInt("Tutorial") == 1 && !Tutorial.ReloadT)
            {
                StartCoroutine(CrouchT());
            } 
        } else {
                   reloadPress = false;
        }
    }
    public void Jump(bool jumping) {
        if (jumping) {
            
            jumpHold = true;
            jumpPress = true;
        } else {
            jumpHold = false;
            jumpPress = false;
        }
    }
    public void Crouch(bool crouch)
    {
        if (crouch)
        {
            crouchHold = true;
        }
        else
        {
            crouchHold = false;
        }
    }
    public void Prone(bool prone)
    {
        if (prone)
        {
            proneHold = true;
        }
        else
        {
            proneHold = false;
        }
    }
   
    public void Sprint(bool sprint)
    {
        if (sprint)
        {
            sprintHold = true;
        }
        else
        {
            sprintHold = false;
        }
    }
    public void ThrowGrenade(bool grenade)
    {
        if (grenade)
        {
            grenadeHold = true;
        }
        else
        {
            grenadeHold = false;
        }
    }

    /// <summary>
    /// Only the camera mode follows the toggle; the model's visibility is left as it is.
    /// </summary>
    public void PlayerStateCtrl()
    {
        if (PlateState.isOn)
        {
            camCtrl.thirdPersonActive = true;
        }
        else if (!PlateState.isOn)
        {
            camCtrl.thirdPersonActive = false;
        }
    }
   

   
    IEnumerator FireT()
    {
        yield return new WaitForSeconds(2f);
        Tutorial.FireT = true;
    }
    IEnumerator ReloadT()
    {
        yield return new WaitForSeconds(2f);
        Tutorial.ReloadT = true;
    }
    IEnumerator ProneT()
    {
        yield return new WaitForSeconds(2f);
        Tutorial.ProneT = true;
    }
    IEnumerator CrouchT()
    {
        yield return new WaitForSeconds(2f);
        Tutorial.CrouchT = true;
        // Leaving stage 1 stops the tutorial checks in Update, Firing and Reloading.
        PlayerPrefs.SetInt("Tutorial", 2);
    }

}
