/*
 * Hides the serialized policy banner object.
 */
using UnityEngine;

public class PrivacyPolicy : MonoBehaviour
{
    [SerializeField] private GameObject _policyBanner;

    public void ClosePolicyBannerGUI()
    {
        _policyBanner.SetActive(false);
    }
}
