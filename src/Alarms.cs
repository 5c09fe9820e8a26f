/*
 * Plays audio when colliders enter this trigger: the first mine-tagged and laser-tagged entries
 * each play their own sound once, and every help-tagged entry plays each Famly-tagged object's
 * sound.
 */
using UnityEngine;

public class Alarms : MonoBehaviour {
    public bool IsAlarmMine;
    public bool IsAlarmLaser;
    public GameObject[] Famly;

    // Use this for initialization
    void Start () {
        IsAlarmMine = false;
        Famly = GameObject.FindGameObjectsWithTag("Famly");
        IsAlarmLaser = false;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter(Collider other)
    {
        // IsAlarmMine latches true, so later mine entries stay silent.
        if (other.tag == "MineSound" && !IsAlarmMine)
        {
            other.GetComponent<AudioSource>().Play();
            IsAlarmMine = true;

        }
        if (other.tag == "LaserSound" && !IsAlarmLaser)
        {
            other.GetComponent<AudioSource>().Play();
            IsAlarmLaser = true;
        }
        if (other.tag == "HelpUs")
        {
            // Famly is filled only in Start, so objects tagged afterward are skipped.
            foreach (GameObject go in Famly)
            {
                go.GetComponent<AudioSource>().Play();

            }
        }
    }
}
