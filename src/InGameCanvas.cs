/*
 * Updates the HUD each frame from the player's state: ammo text, a slow-mo bar whose width tracks
 * the remaining meter, and a crosshair placed under the mouse. It also shows and hides the pause
 * menu and credits panel for GameManager and the menu buttons.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class InGameCanvas : MonoBehaviour 
{
    public TMP_Text ammoCounter;
    public Image crosshair;
    public Image slowMoMeter;
    public GameObject pauseMenu;
    public GameObject creditsPanel;

    private PlayerController player;
    private Camera camera;

    private float slowMoStartWidth;

    void Start()
    {
        camera = Camera.main;
        
        var playerObj = GameObject.Find("Player");
        // With no object named Player, the crosshair stays hidden, the bar's start width is never
        // recorded and Update does nothing.
        if (!playerObj) return;
        player = playerObj.GetComponent<PlayerController>();
        
        crosshair.gameObject.SetActive(true);

        // We do this to unscale the bar in case the window has scaled differently from when the object was transformed last
        slowMoStartWidth = slowMoMeter.GetComponent<RectTransform>().sizeDelta.x;
    }

    private void Update()
    {
        if (!player) return;

        //Reload text for ammo
        if (player.heldWeapon != null && player.heldWeapon.GetType() != typeof(SwingyWeapon))
        {
            Weapon weapon = player.heldWeapon;
            // Reached only when a weapon other than SwingyWeapon is held; otherwise the text is
            // blanked.
            ammoCounter.text = string.Format("{0}/{1}", weapon.currentBullets.ToString(), weapon.magazineSize.ToString());
        }
        else
        {
            ammoCounter.text = "";
        }

        // Slow-mo meter logic
        if (player.slowMoCurrentAmount < player.slowMoAmount)
        {
            slowMoMeter.gameObject.SetActive(true);
            // Width is the start width times current/total, e.g. 200 × 2/5 = 80; the bar is hidden
            // while the meter is full.
            slowMoMeter.GetComponent<RectTransform>().sizeDelta = new Vector2(Mathf.Lerp(0, slowMoStartWidth, player.slowMoCurrentAmount / player.slowMoAmount), slowMoMeter.GetComponent<RectTransform>().sizeDelta.y);
        }
        else
        {
            slowMoMeter.gameObject.SetActive(false);
        }
    
        //Move cursor position
        RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<RectTransform>(), Input.mousePosition, camera, out Vector2 localPoint);
        crosshair.transform.position = transform.TransformPoint(localPoint);
    }

    public void ShowPauseMenu()
    {
        pauseMenu.SetActive(true);
        creditsPanel.SetActive(false);
    }

    public void Pause_ContinuePressed()
    {
        pauseMenu.SetActive(false);
        // Restores the scale GameManager saved when pausing; unlike PauseGame, this path leaves
        // Cursor.visible unchanged.
        Time.timeScale = GameManager.Instance.timeScaleLast;
        GameManager.Instance.gameIsPaused = false;
    }

    public void Pause_CreditsPressed()
    {
        creditsPanel.SetActive(true);
    }

    public void Pause_CreditsClosePressed()
    {
        creditsPanel.SetActive(false);
    }

    public void Pause_ExitPressed()
    {
        // Has no effect when running in the editor.
        Application.Quit();
    }
}
