/*
 * Drives the mission map scene. Start forces English, sets up analytics, audio, frame rate and
 * quality, builds LocationMissionRegistry and shows the last played zone, moving on to a newly
 * unlocked zone when there is one. The zone buttons cycle through zones behind a short fade, and
 * each SetZone call replaces the zone prefab and its star and lock texts. Location buttons report
 * presses here, which records the chosen location and opens an objectives panel. Starting the
 * mission copies that choice into GameModel and loads the game scene after a fade.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class MapScreenController : MonoBehaviour
{
    [SerializeField] private LocationObjectivesUIOnMap _locationObjectivesUIOnMap;
    [SerializeField] private LocationObjectivesUIOnMapNew _locationObjectivesUIOnMapNew;
    private LocationInfo _activeLocation;
    [SerializeField] private TextMeshProUGUI _textCollectedStars;
    [SerializeField] private TextMeshProUGUI _textZoneName;
    [SerializeField] private Animator _fadeToBlack;
    private GameObject _activeZoneGameObject;
    private int _activeZoneIndex;
    public static MapScreenController Instance;
    [SerializeField] private Camera _mapCamera;
    [SerializeField] private TextMeshProUGUI _textZoneLocked;
    [SerializeField] private GameObject _zoneLockedUI;
    [SerializeField] private NotificationWindow _notificationWindow;
    [SerializeField] private AudioSource _selectZoneAudio;
    [SerializeField] private AudioSource _zoneUnlockedAudio;
    [SerializeField] private PrivacyPolicy _privacyPolicy;
    [SerializeField] public Transform SelectCircle;
    private int _locationIndex;
    // Start is called before the first frame update
    void Start()
    {
        // The language is forced to EN, and if it was different the active scene is reloaded; the
        // rest of Start still runs before the reload takes effect.
        string newLanguage = "EN";
        string currentLanguage = Language.CurrentLanguage().ToString();

        Language.SwitchLanguage(newLanguage);
        if (currentLanguage != newLanguage)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }


        // Frees assets that are no longer referenced and forces a garbage collection before the
        // map is built.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        AnalyticsIntegration.Init();
        Instance = this;
        if (Application.isEditor)
            AudioListener.volume = 0.25f;
        else
            AudioListener.volume = 0.5f;
        if (GameModel.FirstLaunch)
        {
            AnalyticsIntegration.LogEvent("First Launch!");
            GameModel.FirstLaunch = false;
        }
        if (!GameModel.LoggedAppLaunch)
        {
            GameModel.LoggedAppLaunch = true;
        }
        AnalyticsIntegration.LogEvent("Loaded Map Screen");

        Application.targetFrameRate = 60;
        QualitySettings.SetQualityLevel(0);
        Time.timeScale = 1.0f;
        // The registry must be initialised before SetZone, which reads zone names, lock states and
        // star counts from it.
        LocationMissionRegistry.Init();
        _activeZoneIndex = GameModel.LastPlayedZone;
        SetZone(_activeZoneIndex);

        // This runs only when a following zone exists, is unlocked and has not had its notice
        // shown yet. Marking the notice as shown keeps it to a single appearance, and the map
        // switches to that zone and stores it as the last played one.
        if (_activeZoneIndex < LocationMissionRegistry.ZoneNames.Length - 1 &&
            !LocationMissionRegistry.IsZoneLocked(_activeZoneIndex + 1) &&
            !LocationMissionRegistry.IsZoneUnlockedNotificationShowed(_activeZoneIndex + 1))
        {
            int nextZoneIndex = _activeZoneIndex + 1;
            _notificationWindow.ShowNotification(Language.Get("UNLOCKED_A") + " " + LocationMissionRegistry.ZoneNames[nextZoneIndex] + " !");
            LocationMissionRegistry.SetZoneUnlockedNotificationShowed(nextZoneIndex);
            GameModel.LastPlayedZone = nextZoneIndex;
            SetZone(nextZoneIndex);
            _zoneUnlockedAudio.Play();
        }

        _fadeToBlack.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
    }

    /// <summary>
    /// Wraps forward through zones 0 to 3, so 3 becomes 0. The index changes at once, but
    /// UpdateZone rebuilds the zone 0.1 s later behind the fade, and the overlay is hidden at 0.4
    /// s. Invoke calls both methods by name, so renaming UpdateZone or StopFade breaks the switch.
    /// </summary>
    public void OnButtonNextZone()
    {
        _activeZoneIndex++;
        if (_activeZoneIndex > 3)
            _activeZoneIndex = 0;
        _fadeToBlack.gameObject.SetActive(true);
        _fadeToBlack.Play("FadeInBlack", 0, 0f);

        Invoke("UpdateZone", 0.1f);
        Invoke("StopFade", 0.4f);
        _selectZoneAudio.Play();
    }

    /// <summary>
    /// Mirrors OnButtonNextZone but wraps backward, so 0 becomes 3.
    /// </summary>
    public void OnButtonPreviousZone()
    {
        _activeZoneIndex--;
        if (_activeZoneIndex < 0)
            _activeZoneIndex = 3;

        _fadeToBlack.gameObject.SetActive(true);
        _fadeToBlack.Play("FadeInBlack", 0, 0f);
        Invoke("UpdateZone", 0.1f);
        Invoke("StopFade", 0.4f);
        _selectZoneAudio.Play();
    }

    private void StopFade()
    {
        _fadeToBlack.gameObject.SetActive(false);
    }

    private void UpdateZone()
    {
        SetZone(_activeZoneIndex);
    }

    private void SetZone(int zoneIndex)
    {
        Destroy(_activeZoneGameObject);

        // The lock state is read from the index held before reassignment; UpdateZone and the first
        // call in Start already hold zoneIndex there, so for them it is the new zone's state.
        bool wasLocked = LocationMissionRegistry.IsZoneLocked(_activeZoneIndex);
        _activeZoneIndex = zoneIndex;
        SelectCircle.transform.position = new Vector3(1000,1000,1000);
        // The prefab path ends with the zone index, so zone 2 loads "MenuMap/ZonesNewUI/MapZone2".
        _activeZoneGameObject = GameFactory.CreateGameObject("MenuMap/ZonesNewUI/MapZone" + _activeZoneIndex, Vector3.zero);
        _activeZoneGameObject.GetComponent<MapZoneUI>().Init(_mapCamera, wasLocked);
        int starsCollected = LocationMissionRegistry.GetStarsCount(_activeZoneIndex);
        Debug.Log("starsCollected = " + starsCollected);
        int starsMax = LocationMissionRegistry.GetStarsMax(_activeZoneIndex);
        // Shown as collected over maximum, for example "5/12".
        _textCollectedStars.text = starsCollected + "/" + starsMax;
        _textZoneName.text = LocationMissionRegistry.ZoneNames[_activeZoneIndex];
        CloseObjectivesUI();

        _zoneLockedUI.SetActive(false);
        if (wasLocked)
        {
            // Checks the zone before this one. If that zone is still locked, the text only names
            // it; otherwise it states how many more stars are needed there, using the singular key
            // when the count is 1.
            bool isPreviousZoneLocked = LocationMissionRegistry.IsZoneLocked(_activeZoneIndex - 1);
            _zoneLockedUI.SetActive(true);
            if (isPreviousZoneLocked)
            {
                _textZoneLocked.text = Language.Get("GET_MORE_STARS_IN") + " " + LocationMissionRegistry.ZoneNames[_activeZoneIndex - 1] + " " + Language.Get("FIRST");
            }
            else
            {
                int starsNeeded = LocationMissionRegistry.GetNeededStarsToUnlockZone(_activeZoneIndex);
                if (starsNeeded == 1)
                {
                    _textZoneLocked.text = Language.Get("GET") + " " + starsNeeded + " " + Language.Get("MORE_STAR_IN") + " " + LocationMissionRegistry.ZoneNames[_activeZoneIndex - 1] + " " + Language.Get("FIRST");
                }
                else
                {
                    _textZoneLocked.text = Language.Get("GET") + " " + starsNeeded + " " + Language.Get("MORE_STARS_IN") + " " + LocationMissionRegistry.ZoneNames[_activeZoneIndex - 1] + " " + Language.Get("FIRST");
                }
            }
        }
    }

    /// <summary>
    /// Called by LocationButtonNew. Stores the location and its index for OnButtonStartMission; a
    /// locked location shows the need-more-stars mode, and an unlocked one shows its objectives and
    /// closes the privacy banner.
    /// </summary>
    public void OnPressLocationButton(int zone, int index)
    {
        bool isLocationLocked = LocationMissionRegistry.GetIsLocationLocked(zone, index);

        _activeLocation = LocationMissionRegistry.GetLocationInfo(zone, index);
        _locationIndex = index;
        if (isLocationLocked)
        {
            _locationObjectivesUIOnMap.SetNeedMoreStars(_activeLocation, zone);
        }
        else
        {
            _locationObjectivesUIOnMap.SetObjectives(_activeLocation);
            _privacyPolicy.ClosePolicyBannerGUI();
        }
        _selectZoneAudio.Play();
    }

    /// <summary>
    /// Called by LocationButton with the same flow, except that unlocked locations go to the newer
    /// panel with the button's mission image, while locked ones still use the older panel.
    /// </summary>
    public void OnPressLocationButtonNewUI(int zone, int index, Sprite missionImage)
    {
        bool isLocationLocked = LocationMissionRegistry.GetIsLocationLocked(zone, index);
        _activeLocation = LocationMissionRegistry.GetLocationInfo(zone, index);
        _locationIndex = index;
        if (isLocationLocked)
        {
            _locationObjectivesUIOnMap.SetNeedMoreStars(_activeLocation, zone);
        }
        else
        {
            _locationObjectivesUIOnMapNew.SetObjectives(_activeLocation, index, missionImage);
            _privacyPolicy.ClosePolicyBannerGUI();
        }
        _selectZoneAudio.Play();
    }

    

    /// <summary>
    /// Both panels get the close animation, whichever one is showing.
    /// </summary>
    public void CloseObjectivesUI()
    {
        _locationObjectivesUIOnMap.CloseObjectives();
        _locationObjectivesUIOnMapNew.CloseObjectives();
    }  

    /// <summary>
    /// Copies the last selected location, the current zone and the location index into GameModel,
    /// then fades to black and loads the "Game" scene after one second through Invoke. If no
    /// location has been pressed yet, the copied LocationInfo is null.
    /// </summary>
    public void OnButtonStartMission()
    {
        GameModel.LocationInfo = _activeLocation;
        GameModel.LastPlayedZone = _activeZoneIndex;
        GameModel.CurrentLocationIndex = _locationIndex;
        Debug.Log("MapScreenController OnButtonStartMission");

        _fadeToBlack.gameObject.SetActive(true);
        _fadeToBlack.Play("FadeBlack", 0, 0f);
        _selectZoneAudio.Play();
        Invoke("LoadGameScene", 1);
    }

    private void CreateObjectivesUI()
    {
        GameFactory.CreateGameObject("FullScreenObjectiveUI", new Vector3(100,100,100));
    }
    private void LoadGameScene()
    {
        SceneManager.LoadScene("Game");
    }

    private void LoadCharacterCustomization()
    {
        SceneManager.LoadScene("CharacterCustomization");
    }

    public void LoadOutro()
    {
        SceneManager.LoadScene("Outro0");
    }
}
