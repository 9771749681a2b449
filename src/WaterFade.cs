/*
 * Pulses the alpha of a white material between 0 and 1 without end by switching the per-frame
 * delegate between a rising step and a falling step.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaterFade : MonoBehaviour
{
    [SerializeField] private Material _material;
    private System.Action _action;
    [SerializeField] private float _speed = 1;
    // Start is called before the first frame update
    void Start()
    {
        StartActionIncrease();
    }

    // Update is called once per frame
    void Update()
    {
        _action();
    }

    private void ActionIncrease()
    {
        // Alpha grows by deltaTime × speed each frame, and the colour is forced back to white
        // every frame. At speed 1 the alpha passes 1 after about a second, then is reset to
        // exactly 1 and starts falling.
        _material.color = new Color(1,1,1, _material.color.a + Time.deltaTime * _speed);
        if(_material.color.a > 1)
            StartActionDecrease();
    }

    private void ActionDecrease()
    {
        _material.color = new Color(1, 1, 1, _material.color.a - Time.deltaTime * _speed);
        if (_material.color.a < 0)
            StartActionIncrease();
    }

    private void StartActionIncrease()
    {
        _action = ActionIncrease;
        _material.color = new Color(1,1,1, 0);
    }

    private void StartActionDecrease()
    {
        _action = ActionDecrease;
        _material.color = new Color(1, 1, 1, 1);
    }
}
