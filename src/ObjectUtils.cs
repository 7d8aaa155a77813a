using UnityEngine;

public static class ObjectUtils
{
    /// <summary>
    /// Puts every shot under one object "Shots".
    /// </summary>
    public static void SetParentForShot(GameObject shot)
    {
        GameObject shots = GameObject.Find("Shots");
        if (shots == null)
        {
            shots = new GameObject("Shots");
        }
        shot.transform.parent = shots.transform;
    }
}
