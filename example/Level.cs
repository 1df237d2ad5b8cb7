/*
 * The example's scene 0, built in code as a scene file would hold it: ground with a pit and a kill
 * box, a wall and a ledge for the enemy, the three weapons, a checkpoint, a switch wired to a
 * moving platform and a wind zone, a spinning object, the game manager, the HUD and the camera rig.
 * Each part has its own builder, so a test can make a smaller scene of the same parts.
 */
using System;
using System.IO;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.Experimental.Input;
using UnityEngine.UI;

public static class Level
{
    public static PlayerController player;
    public static InGameCanvas canvas;
    public static Goombox enemy;
    public static Switch target;
    public static PathFollower platform;
    public static Wind wind;

    public static void Build()
    {
        new GameObject("GameManager", typeof(GameManager));
        Canvas();
        Box("Ground", new Vector2(-5f, -7f), new Vector2(22f, 2f));
        Box("Ground", new Vector2(12.5f, -7f), new Vector2(7f, 2f));
        Box("Wall", new Vector2(-16.5f, 0f), new Vector2(1f, 18f));
        Box("Wall", new Vector2(16.5f, 0f), new Vector2(1f, 18f));
        Box("Block", new Vector2(-4.5f, -5.5f), new Vector2(1f, 1f));
        Trigger("Pit", new Vector2(7.5f, -9.5f), new Vector2(3f, 1f), typeof(KillBox));
        var checkpoint = new GameObject("Checkpoint");
        checkpoint.transform.position = new Vector3(10f, -5.5f);
        Trigger("CheckpointBox", new Vector2(10f, -4f), new Vector2(1f, 4f), typeof(CheckpointBox)).GetComponent<CheckpointBox>().associatedCheckpoint = checkpoint;
        Player(new Vector2(-13f, -5.5f));
        Weapon<SwingyWeapon>(new Vector2(-11.5f, -5.7f));
        Pistol(new Vector2(-9f, -5.7f));
        Shotgun(new Vector2(-2f, -5.7f));
        Goombox(new Vector2(1f, -5.6f));
        Platform(new Vector2(2f, -4.5f), new Vector2(2f, 3f));
        Wind(new Vector2(14f, -2f), new Vector2(4f, 8f));
        Switch(new Vector2(14f, 4f));
        target.On.AddListener(platform.TurnOn);
        target.On.AddListener(wind.TurnOn);
        target.Off.AddListener(platform.TurnOff);
        target.Off.AddListener(wind.TurnOff);
        new GameObject("Spinner", typeof(SpinningObject)).GetComponent<SpinningObject>().speed = 90f;
    }

    public static int Layer(string name) => LayerMask.NameToLayer(name);

    public static GameObject Child(string name, GameObject parent, params Type[] components)
    {
        var child = new GameObject(name, components) { layer = parent.layer };
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = Vector3.zero;
        return child;
    }

    public static GameObject Box(string name, Vector2 center, Vector2 size, params Type[] components)
    {
        var box = new GameObject(name, components);
        box.AddComponent<BoxCollider2D>().size = size;
        box.transform.position = center;
        return box;
    }

    /// <summary>
    /// A trigger on Ignore Raycast, so that shots pass through it.
    /// </summary>
    public static GameObject Trigger(string name, Vector2 center, Vector2 size, params Type[] components)
    {
        GameObject trigger = Box(name, center, size, components);
        trigger.GetComponent<BoxCollider2D>().isTrigger = true;
        trigger.layer = Layer("Ignore Raycast");
        return trigger;
    }

    /// <summary>
    /// The player with its camera, virtual camera and target group, and its input over the
    /// project's PlayerActions asset.
    /// </summary>
    public static PlayerController Player(Vector2 position)
    {
        var camera = new GameObject("Main Camera", typeof(Camera));
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.GetComponent<Camera>().orthographicSize = 9f;
        new GameObject("CM vcam", typeof(CinemachineVirtualCamera), typeof(CinemachineBasicMultiChannelPerlin));
        GameObject body = Box("Player", position, new Vector2(0.8f, 1f), typeof(Rigidbody2D), typeof(PlayerController));
        body.layer = Layer("Player");
        player = body.GetComponent<PlayerController>();
        player.rigidbody = body.GetComponent<Rigidbody2D>();
        player.mainCamera = camera.GetComponent<Camera>();
        player.weaponHoldPoint = Child("WeaponHoldPoint", body).transform;
        player.mouseFollowPoint = Child("MouseFollowPoint", body);
        player.targetGroup = new GameObject("Target Group").AddComponent<CinemachineTargetGroup>();
        player.targetGroup.m_Targets = new[]
        {
            new CinemachineTargetGroup.Target { target = body.transform, weight = 1f },
            new CinemachineTargetGroup.Target { target = player.mouseFollowPoint.transform, weight = 1f }
        };
        player.input = new PlayerInput(InputActionAsset.FromJson(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "PlayerActions.inputactions"))));
        player.speed = 30f;
        player.jumpSpeed = 7f;
        player.maxVelocityX = 6f;
        player.speedDamp = 10f;
        player.collidingLayers = 1 << Layer("Default") | 1 << Layer("Platform");
        player.dragFactor = 0.02f;
        player.dragFactorGrounded = 0.2f;
        player.mouseFollowMaxDist = 3f;
        player.mouseFollowVCamMax = 0.5f;
        player.screenShakeDecay = 5f;
        player.minCameraSize = 8f;
        player.maxCameraSize = 10f;
        player.cameraSizeSensitivity = 20f;
        player.cameraSizeSmoothingLerp = 2f;
        player.weaponPushbackLerp = 10f;
        player.slowTimePercent = 0.5f;
        player.slowMoAmount = 3f;
        player.slowMoGainDelay = 1f;
        player.slowMoDepleteRate = 1f;
        player.slowMoGainRate = 1f;
        return player;
    }

    /// <summary>
    /// A pickup on the Weapon layer: a trigger box, a sprite and an audio source.
    /// </summary>
    public static T Weapon<T>(Vector2 position) where T : Weapon
    {
        GameObject pickup = Box(typeof(T).Name, position, new Vector2(0.8f, 0.4f), typeof(AudioSource), typeof(T));
        pickup.GetComponent<BoxCollider2D>().isTrigger = true;
        pickup.layer = Layer("Weapon");
        var weapon = pickup.GetComponent<T>();
        weapon.sprite = Child("Sprite", pickup, typeof(SpriteRenderer));
        if (weapon is SwingyWeapon swingy)
        {
            swingy.swingSensitivity = 1f;
            swingy.forceMultiplier = 30f;
            swingy.swingForceOverTime = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(2f, 0f));
        }
        return weapon;
    }

    public static Pistol Pistol(Vector2 position)
    {
        var pistol = Gun<Pistol>(position, 3, 8f, 0.3f, 1f, "pistol shot", "reload");
        pistol.spentBullet = Ammo("SpentBullet", pistol.gameObject, typeof(Bullet));
        pistol.clipObject = Ammo("Clip", pistol.gameObject, typeof(Clip));
        return pistol;
    }

    public static Shotgun Shotgun(Vector2 position)
    {
        var shotgun = Gun<Shotgun>(position, 2, 14f, 1f, 2f, "shotgun shot", "pump");
        shotgun.shell = Ammo("Shell", shotgun.gameObject, typeof(Shell));
        return shotgun;
    }

    /// <summary>
    /// What the pistol and the shotgun share: recoil, fire rate, shake, pushback, sounds and a
    /// hidden muzzle flash.
    /// </summary>
    private static T Gun<T>(Vector2 position, int magazine, float force, float fireRate, float shake, string fireSound, string reloadSound) where T : Weapon
    {
        T weapon = Weapon<T>(position);
        dynamic gun = weapon;
        weapon.magazineSize = magazine;
        gun.fireForce = force;
        gun.fireRateMax = fireRate;
        gun.screenShakeAmount = shake;
        gun.pushbackAmount = shake / 5f;
        gun.fireFlashTime = 0.05f;
        gun.audio = weapon.GetComponent<AudioSource>();
        gun.pickupSound = Sound("pickup");
        gun.fireSound = Sound(fireSound);
        gun.reloadSound = Sound(reloadSound);
        gun.emptySound = Sound("empty");
        GameObject flash = Child("FireFlash", weapon.gameObject);
        flash.SetActive(false);
        gun.fireFlash = flash;
        return weapon;
    }

    /// <summary>
    /// An inactive template for spent ammo: a light body, not simulated, with its collider off
    /// until a weapon copies it.
    /// </summary>
    public static GameObject Ammo(string name, GameObject weapon, Type script)
    {
        GameObject ammo = Child(name, weapon, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AudioSource), script);
        ammo.SetActive(false);
        ammo.GetComponent<Rigidbody2D>().simulated = false;
        ammo.GetComponent<Rigidbody2D>().mass = 0.05f;
        ammo.GetComponent<BoxCollider2D>().size = new Vector2(0.1f, 0.2f);
        ammo.GetComponent<BoxCollider2D>().enabled = false;
        dynamic sound = ammo.GetComponent(script);
        sound.volumeMax = 1f;
        sound.volumeSensitivity = 0.1f;
        if (sound is Shell shell)
        {
            shell.impact1Sound = Sound("shell 1");
            shell.impact2Sound = Sound("shell 2");
        }
        else
        {
            sound.audio = ammo.GetComponent<AudioSource>();
        }
        return ammo;
    }

    public static AudioClip Sound(string name) => new AudioClip { name = name };

    public static Goombox Goombox(Vector2 position)
    {
        GameObject body = Box("Goombox", position, new Vector2(0.8f, 0.8f), typeof(Rigidbody2D), typeof(Goombox));
        GameObject trigger = Child("TriggerBox", body, typeof(BoxCollider2D));
        trigger.layer = Layer("EnemyTriggerBox");
        trigger.GetComponent<BoxCollider2D>().isTrigger = true;
        enemy = body.GetComponent<Goombox>();
        enemy.movementSpeed = 2f;
        enemy.movingRight = true;
        enemy.rigidbody = body.GetComponent<Rigidbody2D>();
        enemy.collider = body.GetComponent<BoxCollider2D>();
        enemy.collidingLayers = 1 << Layer("Default");
        return enemy;
    }

    /// <summary>
    /// A kinematic platform on the Platform layer that ping-pongs along the given points.
    /// </summary>
    public static PathFollower Platform(params Vector2[] points)
    {
        GameObject body = Box("Platform", points[0], new Vector2(2f, 0.5f), typeof(Rigidbody2D), typeof(PathFollower));
        body.layer = Layer("Platform");
        body.GetComponent<Rigidbody2D>().isKinematic = true;
        platform = body.GetComponent<PathFollower>();
        platform.rigidbody = body.GetComponent<Rigidbody2D>();
        platform.speed = 2f;
        platform.pathParent = new GameObject("Path");
        foreach (Vector2 point in points)
        {
            var child = new GameObject("Point");
            child.transform.position = point;
            child.transform.SetParent(platform.pathParent.transform);
        }
        return platform;
    }

    /// <summary>
    /// A wind zone blowing up through a box of the given size, scaled from a unit collider.
    /// </summary>
    public static Wind Wind(Vector2 center, Vector2 size)
    {
        var zone = new GameObject("Wind", typeof(AudioSource), typeof(ParticleSystem), typeof(Wind));
        zone.transform.position = center;
        GameObject area = Child("WindCollider", zone, typeof(BoxCollider2D), typeof(WindCollider));
        area.layer = Layer("Ignore Raycast");
        area.transform.localScale = size;
        area.GetComponent<BoxCollider2D>().isTrigger = true;
        wind = zone.GetComponent<Wind>();
        wind.box = area.GetComponent<BoxCollider2D>();
        wind.particles = zone.GetComponent<ParticleSystem>();
        wind.particleWind = Child("WindZone", zone, typeof(WindZone)).GetComponent<WindZone>();
        wind.audio = zone.GetComponent<AudioSource>();
        wind.force = 15f;
        return wind;
    }

    public static Switch Switch(Vector2 position)
    {
        target = Box("Switch", position, new Vector2(1f, 1f), typeof(SpriteRenderer), typeof(Switch)).GetComponent<Switch>();
        target.timer = 5f;
        return target;
    }

    /// <summary>
    /// The HUD: ammo text, crosshair, a 200 wide slow-mo bar, and the pause menu with its credits
    /// panel, both hidden.
    /// </summary>
    public static InGameCanvas Canvas()
    {
        var ui = new GameObject("InGameCanvas", typeof(RectTransform), typeof(InGameCanvas));
        canvas = ui.GetComponent<InGameCanvas>();
        canvas.ammoCounter = Child("AmmoCounter", ui, typeof(RectTransform), typeof(TMP_Text)).GetComponent<TMP_Text>();
        canvas.crosshair = Child("Crosshair", ui, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        canvas.crosshair.gameObject.SetActive(false);
        canvas.slowMoMeter = Child("SlowMoMeter", ui, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        canvas.slowMoMeter.GetComponent<RectTransform>().sizeDelta = new Vector2(200f, 20f);
        canvas.pauseMenu = Child("PauseMenu", ui, typeof(RectTransform));
        canvas.creditsPanel = Child("CreditsPanel", canvas.pauseMenu, typeof(RectTransform));
        canvas.pauseMenu.SetActive(false);
        canvas.creditsPanel.SetActive(false);
        return canvas;
    }
}
