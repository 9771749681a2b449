/*
 * A map button for one zone and location that asks LocationMissionRegistry on Start whether it is
 * locked and sets its visuals from the answer. A locked button deactivates its whole GameObject,
 * while an unlocked one shows its stars; the lock image is hidden in both cases. Presses are
 * ignored while the zone is locked, and otherwise go to the controller's older location handler
 * without a mission image.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocationButtonNew : MonoBehaviour
{
    [SerializeField] private MapScreenController _mapScreenController;
    [SerializeField] private int _locationIndex;
    [SerializeField] private int _zoneIndex;
    [SerializeField] private Image _squareImage;
    [SerializeField] private GameObject _lockImage;
    [SerializeField] private GameObject _stars;
    [SerializeField] private Sprite _starFull;
    [SerializeField] private Sprite _starEmpty;
    [SerializeField] private Image[] _missionStars;


    private bool _isLocked = true;

    // Start is called before the first frame update
    void Start()
    {
     

        _mapScreenController = MapScreenController.Instance;
        Init();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Init()
    {
        _isLocked = LocationMissionRegistry.GetIsLocationLocked(_zoneIndex, _locationIndex);
        SetLocationLocked(_isLocked);
    }

    public void OnPress()
    {
        if (LocationMissionRegistry.IsZoneLocked(_zoneIndex))
            return;
        _mapScreenController.OnPressLocationButton(_zoneIndex, _locationIndex);
    }

    public void SetLocationLocked(bool isLocked)
    {
        _lockImage.SetActive(false);
        _stars.SetActive(false);
        if (isLocked)
            this.gameObject.SetActive(false);
        else
        {
            _stars.SetActive(true);
        }
    }

}
