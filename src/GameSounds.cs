/*
 * Plays the button click through its serialized AudioSource. Awake stores the latest instance in
 * Instance.
 */
using UnityEngine;

public class GameSounds : MonoBehaviour
{
    [SerializeField] private AudioSource _buttonSound;
    public static GameSounds Instance;

    void Awake()
    {
        Instance = this;
    }

    public void PlayButtonSound()
    {
        _buttonSound.Play();
    }
}
