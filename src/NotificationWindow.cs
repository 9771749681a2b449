/*
 * Puts the given text in its label, then activates its own object.
 */
using UnityEngine;
using TMPro;

public class NotificationWindow : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI _text;

    public void ShowNotification(string text)
    {
        _text.text = text;
        gameObject.SetActive(true);
    }
}
