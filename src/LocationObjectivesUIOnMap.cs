/*
 * Shows the map's mission panel in one of two modes, objectives or a need-more-stars notice, by
 * enabling one child object and disabling the other.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LocationObjectivesUIOnMap : MonoBehaviour
{
    [SerializeField] private Sprite _starOn;
    [SerializeField] private Sprite _starOff;
    [SerializeField] private Image[] _stars;
    [SerializeField] private TextMeshProUGUI _objectivesText;
    [SerializeField] private Animator _UIAnimator;
    [SerializeField] private GameObject _objectivesUI;
    [SerializeField] private GameObject _needMoreStarsUI;
    [SerializeField] private TextMeshProUGUI _needMoreStarsText;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetNeedMoreStars(LocationInfo locationInfo, int activeZone)
    {
        _objectivesUI.SetActive(false);
        _needMoreStarsUI.SetActive(true);
        // Playing the clip from normalized time 0 on layer 0 replays the entrance even when the
        // panel is already showing.
        _UIAnimator.Play("ObjectivesUIAppear", 0, 0f);
    }

    public void SetObjectives(LocationInfo locationInfo)
    {
        _objectivesUI.SetActive(true);
        _needMoreStarsUI.SetActive(false);

        _UIAnimator.Play("ObjectivesUIAppear", 0, 0f);
    }
    public void CloseObjectives()
    {
        // Only the close animation runs here; the active flags of both panels stay as they were
        // last set.
        _UIAnimator.Play("ObjectivesUIClose", 0, 0f);
    }

}
