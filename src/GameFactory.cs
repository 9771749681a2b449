/*
 * Instantiates the Resources prefab at path and moves the new copy to position.
 */
using UnityEngine;

public static class GameFactory
{
    public static GameObject CreateGameObject(string path, Vector3 position)
    {
        GameObject gameObject = Object.Instantiate(Resources.Load<GameObject>(path));
        gameObject.transform.position = position;
        return gameObject;
    }
}
