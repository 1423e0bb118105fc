/*
 * Controls a tile's highlight overlay, a child sprite named HighlightSprite, and holds a family
 * number and a switch-availability flag. The highlight methods show the overlay in white at a
 * chosen alpha. The TweenComplete methods clear the updateColors flags, and the third one also
 * hides the overlay.
 */
using UnityEngine;
using DG.Tweening;

public class TileLook : MonoBehaviour
{

    GameObject baseCube;
    bool availableForSwitch;
    GameObject highlightSprite;
    tk2dSprite hSprite;
    public int family;
    Sequence mySequence;

    int highlightAlpha = 105;
    int pickedAlpha = 170;

    public bool updateColors;
    public bool updateColors2;

    void Awake()
    {
        mySequence = DOTween.Sequence();
        // The child is looked up once; every highlight method uses these cached references.
        if (transform.Find("HighlightSprite"))
        {
            highlightSprite = (transform.Find("HighlightSprite").gameObject);
            hSprite = highlightSprite.GetComponent<tk2dSprite>();
        }
    }

    public void HighlightAvailable()
    {

        highlightSprite.SetActive(true);
        // An available tile gets alpha 105 of 255, which is fainter than the 170 used for a picked
        // tile.
        hSprite.color = new Color32(255, 255, 255, (byte)highlightAlpha);

    }

    public void OnKill()
    {
        updateColors2 = false;
    }

    public void HighlightPicked()
    {
        highlightSprite.SetActive(true);
        hSprite.color = new Color32(255, 255, 255, (byte)pickedAlpha);
    }

    public void TweenComplete()
    {
        updateColors = false;
    }

    public void TweenComplete2()
    {
        updateColors2 = false;
    }

    public void TweenComplete3()
    {
        updateColors = false;
        updateColors2 = false;
        highlightSprite.SetActive(false);
    }

    public void TweenComplete4()
    {
        updateColors2 = false;
    }



    public void Update()
    {

    }

    public void HighlightOff()
    {


        // The overlay ends with alpha 0 as well as inactive, so activating it again shows nothing
        // until a highlight method sets a new color.
        highlightSprite.SetActive(true);
        hSprite.color = new Color32(255, 255, 255, 0);
        highlightSprite.SetActive(false);


    }

    public int GetFamily()
    {

        return family;

    }

    public void SetAvailableForSwitch(bool isAvailable)
    {
        availableForSwitch = isAvailable;
    }

    public bool IsAvailableForSwitch()
    {
        return availableForSwitch;
    }

}
