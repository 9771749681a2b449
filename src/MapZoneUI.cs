/*
 * Points the zone canvas at the map camera and hides the location buttons while the zone is
 * locked.
 */
using UnityEngine;

public class MapZoneUI : MonoBehaviour
{
    [SerializeField] private Canvas _canvas;
    [SerializeField] private GameObject _buttons;


    public void Init(Camera camera, bool isLocked)
    {
        _canvas.worldCamera = camera;
        _buttons.SetActive(!isLocked);
    }
}
