/*
 * Exposes one method that asks the running player application to quit.
 */
using UnityEngine;

public class ApplicationManager : MonoBehaviour {

    public void Quit()
    {
        Application.Quit();
    }
}
