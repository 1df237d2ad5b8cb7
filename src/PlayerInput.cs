/*
 * Wraps an input action asset and exposes its "Player" action map with the Movement, Jump, Fire1
 * and ToggleSlowMo actions. The map and actions are looked up by name the first time the Player
 * property is read, then cached in fields that PlayerActions reads through. One IPlayerActions
 * receiver at a time is wired to the started, performed and cancelled events of all four actions.
 * SetAsset and MakePrivateCopyOfActions move that receiver onto another asset, so input keeps
 * arriving after the swap.
 */
using System;
using UnityEngine;
using UnityEngine.Experimental.Input;
using UnityEngine.Experimental.Input.Utilities;

[Serializable]
public class PlayerInput : InputActionAssetReference
{
    public PlayerInput()
    {
    }
    public PlayerInput(InputActionAsset asset)
        : base(asset)
    {
    }
    /// <summary>
    /// False until Player is first read, and reset by Uninitialize so the next read looks the
    /// actions up again in whatever asset is current.
    /// </summary>
    private bool m_Initialized;
    /// <summary>
    /// These names must match the map and action names in the asset, and the lookups run only once
    /// per asset.
    /// </summary>
    private void Initialize()
    {
        // Player
        m_Player = asset.GetActionMap("Player");
        m_Player_Movement = m_Player.GetAction("Movement");
        m_Player_Jump = m_Player.GetAction("Jump");
        m_Player_Fire1 = m_Player.GetAction("Fire1");
        m_Player_ToggleSlowMo = m_Player.GetAction("ToggleSlowMo");
        m_Initialized = true;
    }

    /// <summary>
    /// Callbacks are detached first, while the old action references still exist; once the fields
    /// are nulled, the handlers could no longer be removed from the old asset's actions.
    /// </summary>
    private void Uninitialize()
    {
        if (m_PlayerActionsCallbackInterface != null)
            Player.SetCallbacks(null);
        m_Player = null;
        m_Player_Movement = null;
        m_Player_Jump = null;
        m_Player_Fire1 = null;
        m_Player_ToggleSlowMo = null;
        m_Initialized = false;
    }

    public void SetAsset(InputActionAsset newAsset)
    {
        if (newAsset == asset) return;
        // Saved before Uninitialize, because Uninitialize calls SetCallbacks(null) and that clears
        // the field.
        var actionCallbacks = m_PlayerActionsCallbackInterface;
        if (m_Initialized) Uninitialize();
        asset = newAsset;
        // Reading Player here runs Initialize against the new asset and then re-subscribes the
        // saved receiver; with no saved receiver it only initializes.
        Player.SetCallbacks(actionCallbacks);
    }

    public override void MakePrivateCopyOfActions()
    {
        // The clone has its own action objects, and SetAsset moves the receiver onto them.
        SetAsset(ScriptableObject.Instantiate(asset));
    }

    // Player
    private InputActionMap m_Player;
    private IPlayerActions m_PlayerActionsCallbackInterface;
    private InputAction m_Player_Movement;
    private InputAction m_Player_Jump;
    private InputAction m_Player_Fire1;
    private InputAction m_Player_ToggleSlowMo;
    /// <summary>
    /// A thin view over the wrapper: each property reads the wrapper's fields at call time, so a
    /// copy taken before SetAsset still sees the current actions.
    /// </summary>
    public struct PlayerActions
    {
        private PlayerInput m_Wrapper;
        public PlayerActions(PlayerInput wrapper) { m_Wrapper = wrapper; }
        public InputAction @Movement { get { return m_Wrapper.m_Player_Movement; } }
        public InputAction @Jump { get { return m_Wrapper.m_Player_Jump; } }
        public InputAction @Fire1 { get { return m_Wrapper.m_Player_Fire1; } }
        public InputAction @ToggleSlowMo { get { return m_Wrapper.m_Player_ToggleSlowMo; } }
        public InputActionMap Get() { return m_Wrapper.m_Player; }
        public void Enable() { Get().Enable(); }
        public void Disable() { Get().Disable(); }
        public bool enabled { get { return Get().enabled; } }
        public InputActionMap Clone() { return Get().Clone(); }
        public static implicit operator InputActionMap(PlayerActions set) { return set.Get(); }
        /// <summary>
        /// Removes the old receiver from all three phases of each action before adding the new one,
        /// so passing the same receiver again does not double its handlers; passing null only
        /// detaches.
        /// </summary>
        public void SetCallbacks(IPlayerActions instance)
        {
            if (m_Wrapper.m_PlayerActionsCallbackInterface != null)
            {
                @Movement.started -= m_Wrapper.m_PlayerActionsCallbackInterface.OnMovement;
                @Movement.performed -= m_Wrapper.m_PlayerActionsCallbackInterface.OnMovement;
                @Movement.cancelled -= m_Wrapper.m_PlayerActionsCallbackInterface.OnMovement;
                @Jump.started -= m_Wrapper.m_PlayerActionsCallbackInterface.OnJump;
                @Jump.performed -= m_Wrapper.m_PlayerActionsCallbackInterface.OnJump;
                @Jump.cancelled -= m_Wrapper.m_PlayerActionsCallbackInterface.OnJump;
                @Fire1.started -= m_Wrapper.m_PlayerActionsCallbackInterface.OnFire1;
                @Fire1.performed -= m_Wrapper.m_PlayerActionsCallbackInterface.OnFire1;
                @Fire1.cancelled -= m_Wrapper.m_PlayerActionsCallbackInterface.OnFire1;
                @ToggleSlowMo.started -= m_Wrapper.m_PlayerActionsCallbackInterface.OnToggleSlowMo;
                @ToggleSlowMo.performed -= m_Wrapper.m_PlayerActionsCallbackInterface.OnToggleSlowMo;
                @ToggleSlowMo.cancelled -= m_Wrapper.m_PlayerActionsCallbackInterface.OnToggleSlowMo;
            }
            m_Wrapper.m_PlayerActionsCallbackInterface = instance;
            if (instance != null)
            {
                @Movement.started += instance.OnMovement;
                @Movement.performed += instance.OnMovement;
                @Movement.cancelled += instance.OnMovement;
                @Jump.started += instance.OnJump;
                @Jump.performed += instance.OnJump;
                @Jump.cancelled += instance.OnJump;
                @Fire1.started += instance.OnFire1;
                @Fire1.performed += instance.OnFire1;
                @Fire1.cancelled += instance.OnFire1;
                @ToggleSlowMo.started += instance.OnToggleSlowMo;
                @ToggleSlowMo.performed += instance.OnToggleSlowMo;
                @ToggleSlowMo.cancelled += instance.OnToggleSlowMo;
            }
        }
    }
    public PlayerActions Player { get { if (!m_Initialized) Initialize(); return new PlayerActions(this); } }
}
