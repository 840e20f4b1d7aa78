/*
 * Turns a trigger into a one-time dialog stop: when the object named Player enters, it zeroes the
 * player's tapcontrol speed, steps the player and then a camera target into place, and finally
 * shows the OK dialog with dialogString while hiding the menu. done is set before any yield, so
 * re-entering mid-sequence does nothing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class makeDialog : MonoBehaviour {
    public bool done;
    public GameObject CamStand;
    public Transform targetMe;
    public GameObject okElement;
    public GameObject okGUI;
    public TextMesh okText;
    public GameObject optionSquid;
    public GameObject menu;
    public GameObject menuGUI;
    public GameObject menuText;
    public string dialogString;
    public GameObject item;
    public Mesh whiteMesh;

    public makeDialog() {
    }

    public virtual IEnumerator OnTriggerEnter(Collider other) {
        if (other.gameObject.name == "Player" && !done) {
            done = true;
            audio.Play();
            ((tapcontrol)other.GetComponent(typeof(tapcontrol))).speed = 0;
            // The player's own y is kept, so only x and z change; z sits 0.25 past this trigger.
            Vector3 v = new Vector3(transform.position.x, other.transform.position.y, transform.position.z + 0.25f);
            while (other.transform.position != v) {
                yield return new WaitForSeconds(0.1666f);
                // MoveTowards lands exactly on v, which ends the loop; at 1 unit per tick a
                // 2.5-unit gap takes three ticks, about half a second.
                other.transform.position = Vector3.MoveTowards(other.transform.position, v, 1);
            }
            if (optionSquid != null) {
                Destroy(optionSquid);
            }
            // A fresh empty object serves as the camera target so it can be stepped from the
            // player's spot to targetMe.
            Transform targetOne = new GameObject().transform;
            targetOne.position = v;
            ((SimpleCam)CamStand.GetComponent(typeof(SimpleCam))).targetTransform = targetOne;
            while (targetOne.position != targetMe.position) {
                yield return new WaitForSeconds(0.1666f);
                targetOne.position = Vector3.MoveTowards(targetOne.position, targetMe.position, 1);
            }
            okText.text = dialogString;
            ((MeshFilter)okElement.GetComponent(typeof(MeshFilter))).mesh = whiteMesh;
            okElement.SetActiveRecursively(true);
            menu.SetActiveRecursively(false);
            menuGUI.active = false;
            menuText.active = false;
            okGUI.active = true;
            ((ButtonBasic)okGUI.GetComponent(typeof(ButtonBasic))).dialogBool = true;
            if (item != null) {
                item.active = true;
            }
        }
    }

    public virtual void Main() {
    }
}
