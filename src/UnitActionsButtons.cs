/*
 * Attack and defence buttons for the player's battle tactic. Each selection plays a sound, raises
 * the matching GameModel event and redraws both buttons from GameModel.PlayerTactic. The
 * attack-base toggle is visible only after choosing attack, and it writes
 * GameModel.PlayerAttackBase.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UnitActionsButtons : MonoBehaviour
{
    [SerializeField] private Color _colorSelected;
    [SerializeField] private Color _colorSelectable;

    [SerializeField] private Image _imageAttack;
    [SerializeField] private Image _imageDefense;

    [SerializeField] private Button _buttonAttack;
    [SerializeField] private Button _buttonDefnse;

    [SerializeField] private GameObject _circleAttack;
    [SerializeField] private GameObject _circleDefense;

    [SerializeField] private GameObject _showUnitActionsBackground;
    [SerializeField] private Toggle _attackBaseToggle;
    [SerializeField] private Text _attackBaseToggleText;



    void Start()
    {
        // The dark background follows the current location's setting, so GameModel.LocationInfo
        // must be set before this object starts.
        _showUnitActionsBackground.SetActive(GameModel.LocationInfo.ShowUnitActionsDarkBackground);
        _attackBaseToggle.gameObject.SetActive(false);
        UpdateButtons();
    }

    public void OnToggleAttackBase()
    {
        string newLine = Environment.NewLine; 
        GameModel.PlayerAttackBase = _attackBaseToggle.isOn;       
        if(_attackBaseToggle.isOn)
            _attackBaseToggleText.text = "Attack " + newLine + "Base!";
        else
            _attackBaseToggleText.text = "Normal " + newLine + "Attack!";
        Debug.Log("GameModel.PlayerAttackBase  =" + GameModel.PlayerAttackBase);
    }

    public void OnSelectAttack()
    {
        GameSounds.Instance.PlayButtonSound();
        GameModel.OnPlayerSelectAttackInvoke();
        _attackBaseToggle.gameObject.SetActive(true);
        UpdateButtons();
    }

    public void OnSelectDefense()
    {
        GameSounds.Instance.PlayButtonSound();
        GameModel.OnPlayerSelectDefenseInvoke();
        _attackBaseToggle.gameObject.SetActive(false);
        UpdateButtons();
    }

    public void UpdateButtons()
    {
        SetButton(GameModel.PlayerTactic == TacticTypes.Attack, _imageAttack, _buttonAttack, _circleAttack);
        SetButton(GameModel.PlayerTactic == TacticTypes.Defend, _imageDefense, _buttonDefnse, _circleDefense);
    }

    /// <summary>
    /// The selected button gets the selected colour, shows its circle and has its Button component
    /// disabled so it cannot be pressed again. The other button becomes clickable with the
    /// selectable colour.
    /// </summary>
    public void SetButton(bool isSelected, Image buttonImage, Button button, GameObject circleGO)
    {
        circleGO.SetActive(isSelected);
        if (isSelected)
        {
            buttonImage.color = _colorSelected;
            button.enabled = false;
        }
        else
        {
            buttonImage.color = _colorSelectable;
            button.enabled = true;
        }
    }
    

   
}
