/*
 * Controls the player: running by force up to a speed cap, grounded jumps, stomping or dying on
 * enemies, weapon pickup and switching, a draining and refilling slow-motion meter, and camera
 * framing. Input callbacks from the PlayerInput wrapper only store or act on state. Update applies
 * movement, aims the weapon pivot at the mouse and handles weapon keys. LateUpdate eases shake,
 * recoil and zoom, then records groundedLastFrame, which the next Update uses to detect landing.
 * FixedUpdate applies drag and finds moving platforms for the following physics step.
 */
using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using UnityEngine.Experimental.Input;
using UnityEngine.Serialization;

public class PlayerController : MonoBehaviour, IPlayerActions
{
    [Header("Movement")] 
    public float speed;
    public float jumpSpeed;
    public float maxVelocityX;
    public float speedDamp;

    private Vector2 inputMovement;
    [HideInInspector] public bool grounded;
    [HideInInspector] public bool groundedLastFrame;
    
    [Header("Physics")]
    public LayerMask collidingLayers;
    /// <summary>
    /// Fraction of horizontal velocity removed per physics step in the air; dragFactorGrounded is
    /// used on the ground.
    /// </summary>
    [Range(0f, 1f)]
    public float dragFactor;
    [Range(0f, 1f)]
    public float dragFactorGrounded;
    public PhysicsMaterial2D hardMat;
    public PhysicsMaterial2D mat;

    private ContactPoint2D[] contactPoints;
    private ContactFilter2D contactFilter;

    [Header("Mouse & Camera")]
    public float mouseFollowMaxDist;
    public float mouseFollowVCamMax;
    public GameObject mouseFollowPoint;
    public CinemachineTargetGroup targetGroup;
    public float screenShakeDecay;
    private CinemachineVirtualCamera vCam;
    private float screenShakeCurrent;

    public float minCameraSize;
    public float maxCameraSize;
    public float cameraSizeSensitivity;
    public float cameraSizeSmoothingLerp;
    private float cameraSizeLerpCurrent;
    
    [Header("Weapon")]
    public Transform weaponHoldPoint;
    /// <summary>
    /// Keyed by the slot numbers in GameManager.weaponsList, so iteration and scroll order follow
    /// slot order.
    /// </summary>
    public SortedList<int, Weapon> collectedWeapons;

    public float weaponPushbackLerp;
    private float weaponPushbackCurrent;
    [HideInInspector] public Weapon heldWeapon;

    [Header("Slow-Mo")]
    [Range(0, 1)] 
    public float slowTimePercent;
    public float slowMoAmount;
    public float slowMoGainDelay;
    public float slowMoDepleteRate;
    public float slowMoGainRate;
    [HideInInspector] public bool inSlowMo;
    
    private Coroutine slowMoCoroutine;
    
    [HideInInspector] public float slowMoCurrentAmount;
    
    [Header("Misc")] 
    public Camera mainCamera;
    public Rigidbody2D rigidbody;
    public PlayerInput input;
    private BoxCollider2D box;
    /// <summary>
    /// Set by FixedUpdate's foot rays and read on the next physics step to skip drag.
    /// </summary>
    private PathFollower currentPlatform;
    public float squashStretch;

    private void Awake()
    {
        // Reading Player also looks up the actions, so the callbacks are wired before OnEnable
        // enables the map.
        input.Player.SetCallbacks(this);
        
        contactPoints = new ContactPoint2D[16];
        contactFilter = new ContactFilter2D();
        contactFilter.layerMask = collidingLayers;
        contactFilter.useLayerMask = true;
        vCam = (CinemachineVirtualCamera)FindObjectOfType(typeof(CinemachineVirtualCamera));
        
        collectedWeapons = new SortedList<int, Weapon>();

        slowMoCurrentAmount = slowMoAmount;

        box = GetComponent<BoxCollider2D>();

        if (!Application.isEditor)
        {
            UnityEngine.Cursor.visible = false;
        }
    }

    private void OnEnable()
    {
        // The map is enabled only while this object is active, so when GameManager deactivates the
        // player on death, its input stops too.
        input.Player.Enable();
    }

    private void OnDisable()
    {
        input.Player.Disable();
        // Deactivation also stops the slow-mo coroutine, so slow motion ends here.
        inSlowMo = false;
        Time.timeScale = 1;
    }
    
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GameManager.Instance.PauseGame();
        }
        
        grounded = Util.CheckIsGrounded(rigidbody, contactFilter, contactPoints);
        
        //Update the pivot that the camera lookahead uses when hovering outside player
        Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, mainCamera.nearClipPlane);
        Vector3 mouseWorldPosition = mainCamera.ScreenToWorldPoint(mousePosition);
        mouseWorldPosition.z = 0f;
        mouseFollowPoint.transform.position = mouseWorldPosition;
        
        // Clamps the follow point's offset from its parent to mouseFollowMaxDist.
        if (mouseFollowPoint.transform.localPosition.magnitude > mouseFollowMaxDist)
        {
            mouseFollowPoint.transform.localPosition = mouseFollowPoint.transform.localPosition.normalized * mouseFollowMaxDist;
        }

        //Update weight of the lookahead
        int index = targetGroup.FindMember(mouseFollowPoint.transform);
        // Weight runs from 1 at the parent to mouseFollowVCamMax at full distance; with a max
        // distance of 4 and the point 2 away, it is halfway between them.
        targetGroup.m_Targets[index].weight = 
            Mathf.Lerp(1f, mouseFollowVCamMax, mouseFollowPoint.transform.localPosition.magnitude / mouseFollowMaxDist);
        
        //Update transform of weapon pivot point
        weaponHoldPoint.transform.localPosition = Vector3.zero;
        // The pivot is reset before aiming so the direction is measured from the centre. LookAt
        // points +Z at the target, and the -90 turn about local up puts +X on it, which is the
        // axis the recoil offset moves along.
        weaponHoldPoint.LookAt(mouseFollowPoint.transform.position, Vector3.up);
        weaponHoldPoint.Rotate(Vector3.up, -90, Space.Self);
        weaponHoldPoint.transform.localPosition = mouseFollowPoint.transform.localPosition.normalized * (box.size.x / 2);

        // Below the cap, input adds force. At or above the cap, speed decays by speedDamp per
        // second, and while input is held it is pinned at maxVelocityX in the direction of current
        // motion, e.g. 9.5 becomes 8 with a cap of 8.
        if (Mathf.Abs(rigidbody.velocity.x) < maxVelocityX)
        {
            if (inputMovement.x != 0)
            {
                rigidbody.AddForce(new Vector2(inputMovement.x * speed, 0));
            }    
        }
        else
        {
            float sign = Mathf.Sign(rigidbody.velocity.x);
            float amount = speedDamp * Time.deltaTime * sign;
            rigidbody.velocity = new Vector2(rigidbody.velocity.x - amount, rigidbody.velocity.y);
            if (inputMovement.x != 0)
            {
                rigidbody.velocity = new Vector2(maxVelocityX * sign, rigidbody.velocity.y);
            }
        }
        
        // Landing refills ammo; groundedLastFrame is written in LateUpdate, so this compares
        // against the previous frame.
        if (grounded && !groundedLastFrame)
        {
            ReloadAllWeapons();
        }

        if (collectedWeapons.Count > 0)
        {
            // Index of the held weapon in slot order, or -1 when none is held: scrolling up from
            // -1 gives 0, and scrolling down gives the last index. With three weapons, index 2
            // scrolled up wraps to 0.
            int currentId = collectedWeapons.IndexOfValue(heldWeapon);
            if (Input.GetAxis("Mouse ScrollWheel") < 0f)
            {
                if ((--currentId) < 0)
                {
                    currentId = collectedWeapons.Count - 1;
                }
                SwitchToWeapon(collectedWeapons.Keys[currentId]);
            }
            else if (Input.GetAxis("Mouse ScrollWheel") > 0f)
            {
                if ((++currentId) > (collectedWeapons.Count - 1))
                {
                    currentId = 0;
                }
                SwitchToWeapon(collectedWeapons.Keys[currentId]);
            }
        }

        // Number keys 1 to 3 select slot keys 0 to 2 and do nothing for slots not collected.
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            if (collectedWeapons.Keys.Contains(0))
            {
                SwitchToWeapon(0);
            }
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            if (collectedWeapons.Keys.Contains(1))
            {
                SwitchToWeapon(1);
            }
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            if (collectedWeapons.Keys.Contains(2))
            {
                SwitchToWeapon(2);
            }
        }
    }

    private void LateUpdate()
    {
        screenShakeCurrent = Mathf.Clamp(screenShakeCurrent - (screenShakeDecay * Time.deltaTime), 0, float.MaxValue);

        if (vCam)
        {
            vCam.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().m_AmplitudeGain = screenShakeCurrent;
        }

        // Recoil eases back toward zero and is applied along the weapon's local -X, away from the
        // aim direction.
        weaponPushbackCurrent = Mathf.Lerp(weaponPushbackCurrent, 0, weaponPushbackLerp * Time.deltaTime);
        if (heldWeapon)
        {
            heldWeapon.transform.localPosition = 
                new Vector3(-weaponPushbackCurrent, 0, 0);
        }
        
        // Vertical speed sets the zoom: with cameraSizeSensitivity 20, falling at 10 gives 0.5, so
        // the target size is halfway between min and max, and the lens eases toward it.
        cameraSizeLerpCurrent = 
            Mathf.Clamp01(Mathf.Abs(rigidbody.velocity.y) / cameraSizeSensitivity);

        vCam.m_Lens.OrthographicSize =
            Mathf.Lerp(vCam.m_Lens.OrthographicSize, Mathf.Lerp(minCameraSize, maxCameraSize, cameraSizeLerpCurrent),
                cameraSizeSmoothingLerp * Time.deltaTime);
        
        groundedLastFrame = grounded;
    }

    private void FixedUpdate()
    {
        // Drag is skipped for the step after standing on a platform. Otherwise it applies when
        // there is no input or the input opposes motion; with dragFactor 0.1, a speed of 10
        // becomes 9 in one step.
        if (!currentPlatform)
        {
            if (inputMovement.x == 0 || Mathf.Sign(inputMovement.x) != Mathf.Sign(rigidbody.velocity.x))
            {
                rigidbody.velocity = new Vector2(rigidbody.velocity.x * (1f - (grounded ? dragFactorGrounded : dragFactor)), rigidbody.velocity.y);
            }
        }

        // Cleared every step and refilled only by a foot ray below; the plain material is restored
        // unless a platform is found.
        currentPlatform = null;
        rigidbody.sharedMaterial = mat;
        
        RaycastHit2D leftFoot = Physics2D.Raycast(new Vector2(box.bounds.min.x, box.bounds.min.y), Vector2.down, 0.05f, 1 << LayerMask.NameToLayer("Platform"));
        RaycastHit2D rightFoot = Physics2D.Raycast(new Vector2(box.bounds.max.x, box.bounds.min.y), Vector2.down, 0.05f, 1 << LayerMask.NameToLayer("Platform"));
        // The rays reach 0.05 below the bottom corners on the Platform layer, and the left foot
        // wins. currentPlatform stays null if the hit object has no PathFollower, but the hard
        // material is still applied.
        if (leftFoot)
        {
            currentPlatform = leftFoot.transform.gameObject.GetComponent<PathFollower>();
            rigidbody.sharedMaterial = hardMat;
            return;
        }

        if (rightFoot)
        {
            currentPlatform = rightFoot.transform.gameObject.GetComponent<PathFollower>();
            rigidbody.sharedMaterial = hardMat;
        }
    }

    private void SwitchToWeapon(int weaponId)
    {
        // in the case that there are no weapons we fail silently
        if (weaponId < 0)
        {
            return;
        }
        
        if (!collectedWeapons.ContainsKey(weaponId))
        {
            Debug.LogError("Collected weapons does not contain id " + weaponId + " !");
            return;
        }

        if (heldWeapon)
        {
            heldWeapon.SetEquipped(false);
        }
        heldWeapon = collectedWeapons[weaponId];
        heldWeapon.SetEquipped(true);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer == LayerMask.NameToLayer("Weapon"))
        {
            Weapon weapon = col.gameObject.GetComponent<Weapon>();
            if (!weapon)
            {
                Debug.LogError("Object on Weapon layer has no Weapon script! >:C");
                return;
            }

            // Only one weapon of each type is kept; a second pickup of a type already held is left
            // in the world.
            foreach (var item in collectedWeapons.Values)
            {
                if (weapon.GetType() == item.GetType()) return;
            }

            weapon.OnPickup(this);
            weapon.transform.gameObject.layer = LayerMask.NameToLayer("WeaponHeld");
            weapon.transform.SetParent(weaponHoldPoint);
            weapon.transform.localPosition = Vector3.zero;
            weapon.transform.localRotation = Quaternion.identity;
            // Keyed by the type's slot in GameManager.weaponsList; a type missing from that table
            // gets key -1, which SwitchToWeapon ignores.
            collectedWeapons.Add(GameManager.GetKeyForValue(weapon.GetType()), weapon);
            
            // switch to the new weapon
            SwitchToWeapon(GameManager.GetKeyForValue(weapon.GetType()));
        }
        // The trigger must be a child of a Goombox object; the parent is what gets destroyed.
        if (col.gameObject.layer == LayerMask.NameToLayer("EnemyTriggerBox") && col.transform.parent.gameObject.GetComponent<Goombox>() != null)
        {
            // Only a player moving downward stomps; a vertical speed of zero or upward counts as
            // being hit.
            if (rigidbody.velocity.y < 0)
            {
                bool isJumping = input.Player.Jump.phase == InputActionPhase.Started;
                Destroy(col.transform.parent.gameObject);
                // The bounce is 1.5 times jumpSpeed while Jump is still in its Started phase, and
                // half of jumpSpeed otherwise.
                rigidbody.velocity = new Vector2(rigidbody.velocity.x, isJumping ? jumpSpeed * 1.5f : jumpSpeed * 0.5f);
                ReloadAllWeapons();
            }
            else
            {
                KillPlayer();
            }
        }
    }

    public void OnMovement(InputAction.CallbackContext context)
    {
        inputMovement = context.ReadValue<Vector2>();
    }

    /// <summary>
    /// Runs for the started, performed and cancelled phases; only the started phase jumps, and only
    /// while grounded.
    /// </summary>
    public void OnJump(InputAction.CallbackContext context)
    {
        if (context.started && grounded)
        {
            rigidbody.velocity = new Vector2(rigidbody.velocity.x, jumpSpeed);
        }
    }

    public void OnFire1(InputAction.CallbackContext context)
    {
        if (!heldWeapon || !context.started) return;
        
        heldWeapon.Fire1();
    }

    /// <summary>
    /// Only a press toggles. Starting replaces any coroutine still refilling the meter; toggling
    /// again while active clears inSlowMo, which ends the drain loop on its next tick.
    /// </summary>
    public void OnToggleSlowMo(InputAction.CallbackContext context)
    {
        if (!context.started) return;
        if (!inSlowMo && slowMoCurrentAmount > 0)
        {
            if (slowMoCoroutine != null) StopCoroutine(slowMoCoroutine);
            slowMoCoroutine = StartCoroutine(SlowMoCoroutine());
        }
        else if (inSlowMo)
        {
            inSlowMo = false;
        }
    }

    private void KillPlayer()
    {
        GameManager.Instance.KillPlayer();
        // Cleared so the respawned player does not resume the movement held at death.
        inputMovement = Vector2.zero;
    }

    /// <summary>
    /// WaitForSeconds and Time.deltaTime both use scaled time, so drain and refill run in game time
    /// and stall while paused. With slowMoAmount 3 and slowMoDepleteRate 1 at scale 0.5, a full
    /// meter lasts 3 game seconds, about 6 real ones.
    /// </summary>
    private IEnumerator SlowMoCoroutine()
    {
        inSlowMo = true;
        Time.timeScale = slowTimePercent;
        while (inSlowMo && slowMoCurrentAmount > 0)
        {
            slowMoCurrentAmount -= slowMoDepleteRate * Time.deltaTime;
            yield return new WaitForSeconds(Time.deltaTime);
        }
        inSlowMo = false;
        // Ends at a scale of 1, whatever the scale was before slow-mo began.
        Time.timeScale = 1;
        yield return new WaitForSeconds(slowMoGainDelay);
        while (slowMoCurrentAmount < slowMoAmount)
        {
            slowMoCurrentAmount += slowMoGainRate * Time.deltaTime;
            yield return new WaitForSeconds(Time.deltaTime);
        }

        // The last increment can overshoot, so the meter is set to exactly full.
        slowMoCurrentAmount = slowMoAmount;

        slowMoCoroutine = null;
    }

    public void ReloadAllWeapons()
    {
        foreach(var weapon in collectedWeapons.Values)
        {
            weapon.Reload();
        }
    }

    /// <summary>
    /// Shake and pushback add up across calls and are decayed in LateUpdate.
    /// </summary>
    public void AddScreenShake(float screenShakeAmount)
    {
        screenShakeCurrent += screenShakeAmount;
    }

    public void AddWeaponPushback(float pushbackAmount)
    {
        weaponPushbackCurrent += pushbackAmount;
    }
}
