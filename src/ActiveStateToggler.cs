/*
 * Flips its own GameObject between active and inactive on each call, based on activeSelf.
 */
using UnityEngine;

public class ActiveStateToggler : MonoBehaviour {

    public void ToggleActive()
    {
        this.gameObject.SetActive(!this.gameObject.activeSelf);
    }
}
