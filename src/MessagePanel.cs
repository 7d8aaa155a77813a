using UnityEngine;

/// <summary>
/// The death message must be the first child, since GetChild(0) throws when there is none. Start
/// hides it.
/// </summary>
public class MessagePanel : MonoBehaviour
{ 

    // Use this for initialization
    void Start()
    {
        this.transform.GetChild(0).gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void ShowDead()
    {
        this.transform.GetChild(0).gameObject.SetActive(true);
    }

    public void HideDead()
    {
        this.transform.GetChild(0).gameObject.SetActive(false);
    }
}
