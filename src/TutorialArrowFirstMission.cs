/*
 * Removes the first-mission arrow and marks the first mission as pressed when a mission press
 * event fires, or at Start if that flag or the tutorial is already set.
 */
using UnityEngine;

public class TutorialArrowFirstMission : MonoBehaviour
{
    private void OnEnable()
    {
        GameModel.OnPressMission += SetActiveFalse;
    }

    private void OnDisable()
    {
        GameModel.OnPressMission -= SetActiveFalse;
    }

    // Start is called before the first frame update
    void Start()
    {
        if (GameModel.FirstMissionPressed || GameModel.TutorialFinished)
            SetActiveFalse();
    }

    private void SetActiveFalse()
    {
        GameModel.FirstMissionPressed = true;
        Destroy(gameObject);
    }
}
