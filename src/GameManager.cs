/*
 * Keeps one persistent instance that owns the weapon slot table, the respawn checkpoint and the
 * pause state. KillPlayer hides the player, waits two seconds, then either reloads the first scene
 * or moves the player to the checkpoint. PauseGame toggles Time.timeScale and the canvas pause
 * menu, remembering the scale it replaced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    
    /// <summary>
    /// Keys are weapon slot numbers: the player's number keys 1 to 3 select keys 0 to 2, and
    /// collectedWeapons is keyed and ordered by them.
    /// </summary>
    public static SortedList<int, Type> weaponsList = new SortedList<int, Type>()
    {
        { 0, typeof(SwingyWeapon) },
        { 1, typeof(Pistol) },
        { 2, typeof(Shotgun) }
    };

    public GameObject playerCheckpoint;

    public bool gameIsPaused;
    
    private InGameCanvas gameCanvas;
    
    [HideInInspector] public float timeScaleLast;

    private void Awake()
    {
        // A reloaded scene's copy is dropped; the kept instance takes that scene's canvas.
        if (Instance != null && Instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }

        var ui = GameObject.Find("InGameCanvas");
        if (ui)
        {
            Instance.gameCanvas = ui.GetComponent<InGameCanvas>();
        }
    }

    /// <summary>
    /// Linear search that returns -1 for a type missing from the table; SwitchToWeapon treats -1 as
    /// nothing to select.
    /// </summary>
    public static int GetKeyForValue(Type value)
    {
        foreach (var x in weaponsList)
        {
            if (x.Value == value)
            {
                return x.Key;
            }
        }

        return -1;
    }

    public async void KillPlayer()
    {
        var player = FindObjectOfType<PlayerController>();
        if (!player) return;
        player.gameObject.SetActive(false);
        // Task.Delay counts real time, so slow-mo or a zero time scale does not stretch these two
        // seconds.
        await Task.Delay(2000);
        if (!playerCheckpoint)
        {
            SceneManager.LoadScene(0);
            return;
        }
        player.transform.position = playerCheckpoint.transform.position;
        player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        player.ReloadAllWeapons();
        player.gameObject.SetActive(true);
    }

    public void SetCheckpoint(GameObject checkpoint)
    {
        playerCheckpoint = checkpoint;
    }

    public void PauseGame()
    {
        if (!gameCanvas) return;
        
        if (gameIsPaused)
        {
            Cursor.visible = false;
            gameCanvas.Pause_ContinuePressed();
            Time.timeScale = timeScaleLast;
            gameIsPaused = false;
        }
        else
        {
            Cursor.visible = true;
            gameCanvas.ShowPauseMenu();
            // Saved before zeroing so that unpausing returns to the scale in effect, such as a
            // slow-mo scale, rather than to 1.
            timeScaleLast = Time.timeScale;
            Time.timeScale = 0;
            gameIsPaused = true;
        }
    }
}
