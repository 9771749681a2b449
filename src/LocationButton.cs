/*
 * A map button for one mission location, identified by zone and location index. On Start it takes
 * its current square sprite as the mission image and reads its lock state from
 * LocationMissionRegistry. It then either hides itself or, if the location is completed, swaps in
 * the full-star sprite. A press in an unlocked zone raises the mission event, hands the image to
 * GameModel, moves the controller's selection circle onto the button and opens the objectives
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocationButton : MonoBehaviour
{
    [SerializeField] private MapScreenController _mapScreenController;
    [SerializeField] private int _locationIndex;
    [SerializeField] private int _zoneIndex;
    [SerializeField] private Image _squareImage;
    [SerializeField] private Sprite _imageMission;
    [SerializeField] private Sprite _starFull;
    [SerializeField] private Sprite _starEmpty;


    private bool _isLocked = true;

    // Start is called before the first frame update
    void Start()
    {
        // This runs before SetLocationLocked can replace the sprite with a star, so the mission
        // image stays the one set in the scene.
        _imageMission = _squareImage.sprite;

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
        Debug.Log(gameObject.name + " Button Init _zoneIndex = " + _zoneIndex + ", _locationIndex = " + _locationIndex + " isLocked = " + _isLocked);
        SetLocationLocked(_isLocked);
    }

    public void OnPress()
    {
        if (LocationMissionRegistry.IsZoneLocked(_zoneIndex))
            return;
        GameModel.OnPressMissionInvoke();
        GameModel.EnemyHouseSprite = _imageMission;
        MapScreenController.Instance.SelectCircle.position = transform.position;
        _mapScreenController.OnPressLocationButtonNewUI(_zoneIndex, _locationIndex, _imageMission);
    }

    public void SetLocationLocked(bool isLocked)
    {
        if (isLocked)
            this.gameObject.SetActive(false);
        else
        {
            if (LocationMissionRegistry.LocationInfoList[_zoneIndex][_locationIndex].IsCompleted)
                _squareImage.sprite = _starFull;
        }
    }

}
