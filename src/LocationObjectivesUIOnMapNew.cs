/*
 * Fills the newer objectives panel with the mission text, a font size chosen from the text length
 * and an icon sprite passed in by the caller, then plays the appear animation. Closing the panel
 * only plays the close clip.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LocationObjectivesUIOnMapNew : MonoBehaviour
{
    [SerializeField] private Sprite _checkmarkOnSprite;
    [SerializeField] private Sprite _checkmarkOffSprite;
    [SerializeField] private Image _checkbox;
    [SerializeField] private Image _objectiveIcon;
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
    }

    public void SetObjectives(LocationInfo locationInfo, int index, Sprite image)
    {
        _objectivesUI.SetActive(true);
        _needMoreStarsUI.SetActive(false);
        _objectivesText.text = locationInfo.MissionText;
        Debug.Log(locationInfo.MissionText.Length);
        // Texts longer than 30 characters get size 48 and all others get 57, so a 31-character
        // mission uses 48 and a 30-character one uses 57. MissionText must not be null, because
        // its Length is read.
        if (locationInfo.MissionText.Length > 30)
        {
            _objectivesText.fontSize = 48;
        }
        else
        {
            _objectivesText.fontSize = 57;
        }
        _objectiveIcon.sprite = image;
     
        _UIAnimator.Play("ObjectivesUIAppear", 0, 0f);
    }
    public void CloseObjectives()
    {
        _UIAnimator.Play("ObjectivesUIClose", 0, 0f);
    }

}
