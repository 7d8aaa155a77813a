/*
 * Spawns the asteroid prefabs at their spawn points with random rotations when the scene starts,
 * and runs the end-of-game flow. Killed shows the death message and sets a restart flag. From then
 * on, Update reloads the active scene when R is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : Singleton<GameManager> {

    public GameObject prefabAsteroid1;
    public GameObject prefabAsteroid2;

    public Transform[] asteroid1Spawns;
    public Transform[] asteroid2Spawns;

    public MessagePanel messagePanel;

    private bool restart = false;

	// Use this for initialization
	void Start () {
        foreach (var spawn in asteroid1Spawns)
            Instantiate(prefabAsteroid1, spawn.position, Random.rotation);

        foreach (var spawn in asteroid2Spawns)
            Instantiate(prefabAsteroid2, spawn.position, Random.rotation);
	}
	
	// Update is called once per frame
	void Update () {

        // The R key does nothing during play because restart is only set after GameOver has run.
        if (restart && Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            messagePanel.HideDead();
        }
    }

    public void Killed()
    {
        Debug.Log("killed, end game");
        GameOver();
    }

    private void GameOver()
    {
        messagePanel.ShowDead();
        this.restart = true;
    }

    public void Quit()
    {
        Application.Quit();
    }

}
