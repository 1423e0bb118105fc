/*
 * Toggles all game audio on click and stores the choice under the PlayerPrefs key s, where 1 means
 * on. Awake applies the saved state, defaulting to on when the key is missing.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class soundSwitch : MonoBehaviour
{

    bool stateOn;
    tk2dSprite sprite;
    bool clickable;

    void Awake()
    {
        sprite = GetComponent<tk2dSprite>();

        if (!PlayerPrefs.HasKey("s"))
        {
            PlayerPrefs.SetInt("s", 1);
        }

        if (PlayerPrefs.GetInt("s") == 1)
        {
            MasterAudio.UnmuteEverything();
        }
        else
        {
            MasterAudio.MuteEverything();
        }
    }

    public void TurnOn(bool b)
    {
        // When shown, the sprite has full alpha while sound is on and alpha 90 while muted.
        // TurnOn(false) hides it at alpha 0 and makes it ignore clicks.
        if (b)
        {
            if (PlayerPrefs.GetInt("s") == 1)
            {
                sprite.color = new Color32(110, 110, 110, 255);
                clickable = true;
            }
            else
            {
                sprite.color = new Color32(110, 110, 110, 90);
                clickable = true;
            }

        }
        else
        {
            sprite.color = new Color32(110, 110, 110, 0);
            clickable = false;
        }
    }

    void OnMouseDown()
    {

        // Clicks act only after TurnOn(true). The alpha set here matches the one TurnOn picks for
        // the new state.
        if (clickable)
        {
            if (PlayerPrefs.GetInt("s") == 1)
            {
                MasterAudio.MuteEverything();
                PlayerPrefs.SetInt("s", 0);
                sprite.color = new Color32(110, 110, 110, 90);
            }
            else
            {
                MasterAudio.UnmuteEverything();
                PlayerPrefs.SetInt("s", 1);
                sprite.color = new Color32(110, 110, 110, 255);
            }
        }

    }


}
