// The game's three scenes, built in code with just the objects and values that the scripts read.
// Each object is named after the field that points at it, or after its script.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // Load and LoadScene take these names; any other name only prints an error.
        SceneManager.Register("MainMenu", MainMenu);
        SceneManager.Register("tutorial", Tutorial);
        SceneManager.Register("001_Main", MainLevel);
    }

    /// <summary>Loads the scene and runs the frame that starts it.</summary>
    public static void Load(string name)
    {
        SceneManager.LoadScene(name);
        // LoadScene only marks the scene pending: the first frame builds it at its end and wakes
        // its scripts, and the second runs their Start and Update.
        Engine.Wait(2 * Engine.Step);
    }

    static void MainMenu()
    {
        var menu = Add<MenuManager>("MenuManager");
        // Every public GameObject field of MenuManager gets a new root object of its name; only
        // the one named MainMenu starts active.
        Fill(menu, name => Obj(name, null, name == "MainMenu"));

        // The script sits on the object that the CharacterSelection field points at, so it wakes
        // only when that object is switched on.
        var characters = menu.CharacterSelection.AddComponent<CharacterSelection>();
        // GameObject fields become child objects, and Text fields become children carrying a Text,
        // each named after its field.
        Fill(characters, name => Obj(name, characters.transform));
        Fill(characters, name => Add<Text>(name, characters.transform));
        characters.Characters = Many("Character", 4, characters.transform);
        // Moved out of the selection object, so hiding that object no longer hides the camera
        // through activeInHierarchy; the parent setter keeps its world position.
        characters.characterCamera.transform.parent = null;
        characters.characterCamera.SetActive(false);
        // The price is part of the Buy button.
        characters.priceText.transform.parent = characters.BuyButton.transform;

        var weapons = menu.WeaponSelection.AddComponent<WeaponSelection>();
        Fill(weapons, name => Obj(name, weapons.transform));
        Fill(weapons, name => Add<Text>(name, weapons.transform));
        weapons.weaponSpecs = Many("weaponSpec", 7, weapons.transform);
        weapons.Locks = Many("Lock", 7, weapons.transform);
        weapons.SelectionGlow = Many("SelectionGlow", 7, weapons.transform);
        weapons.buyButton.SetActive(false);

        Sound();
    }

    static void MainLevel()
    {
        Play();
        var waves = Add<NewWaveSystem>("NewWaveSystem");
        waves.enemyPrefab = Enemy("Enemy", true, Vector3.zero);
        // Switched off while the scene is still being built, so no message is sent and its scripts
        // never wake; only the copies NewWaveSystem makes, which Instantiate returns active, run.
        waves.enemyPrefab.SetActive(false);
        // Three points make each wave three enemies; NewWaveSystem sits at the origin, so these
        // local positions are world positions too.
        waves.spawnPoints = new[] { new Vector3(0, 0, 12), new Vector3(-6, 0, 14), new Vector3(6, 0, 14) }
            .Select((position, i) => At(Obj("SpawnPoint" + i, waves.transform), position).transform).ToArray();

        var kit = Add<HealthKit>("HealthKit");
        kit.rotationSpeed = 90;
        At(kit.gameObject, new Vector3(-5, 0, -5)).AddComponent<Collider>();
        PowerUpManager.instance.HealthKit = kit.gameObject;
    }

    static void Tutorial()
    {
        Play();
        // With no spawn points every wave is empty, so a death that empties the count spawns
        // nothing.
        Add<NewWaveSystem>("NewWaveSystem").spawnPoints = new Transform[0];

        var tutorial = Add<TutorialManager>("TutorialManager");
        tutorial.targetIndicator = Add<TutorialTargetIndicator>("targetIndicator");
        var ui = tutorial.uiManager = Add<TutorialUIManager>("TutorialUIManager");
        Fill(ui, name => Obj(name, ui.transform, false));
        ui.tutorialScreens = Many("tutorialScreen", 5, ui.transform, false);

        // Only FiringEnemy chases: the idle enemy gets neither a NavMeshAgent nor an
        // EnemyAICharacterControl.
        tutorial.idleEnemy = Enemy("idleEnemy", false, new Vector3(0, 0, 8));
        tutorial.FiringEnemy = Enemy("FiringEnemy", true, new Vector3(0, 0, 14));
        var kit = Add<TutorialHealthKit>("HealthKit");
        kit.rotationSpeed = 90;
        tutorial.HealthKit = At(kit.gameObject, new Vector3(5, 0, 5));
        tutorial.HealthKit.AddComponent<Collider>();
        tutorial.FireExtinguisher = At(Obj("FireExtinguisher"), new Vector3(-5, 0, 5));
    }

    /// <summary>What both play scenes share: managers, camera, sound and the player.</summary>
    static void Play()
    {
        Add<GameManager>("GameManager");
        Sound();
        // At runs during the build and Awake only after it, so CameraShake keeps (0, 15, -8) as
        // its rest position.
        At(Add<CameraShake>("Camera").gameObject, new Vector3(0, 15, -8));
        var ui = Add<UIController>("UIController");
        ui.GOpanel = Obj("GOpanel", ui.transform, false);
        Add<PowerUpManager>("PowerUpManager");
        Add<CoinsAndGemsCollector>("CoinsAndGemsCollector");

        var player = Obj("Player");
        player.tag = "Player";
        player.AddComponent<Collider>();
        player.AddComponent<AudioSource>();
        var controller = player.AddComponent<PlayerController>();
        var movement = player.AddComponent<PlayerMovement>();
        var health = player.AddComponent<PlayerHealth>();
        var shooting = player.AddComponent<PlayerShooting>();
        controller.playerAnimator = player.AddComponent<PlayerAnimationController>();
        controller.m_playerMovement = movement;
        controller.playerShooting = shooting;
        controller.m_avatarRoot = Obj("m_avatarRoot", player.transform).transform;
        controller.m_distanceLight = Obj("m_distanceLight", player.transform).transform;
        // Avatar0 to Avatar3 go under m_avatarRoot; further down, each gets an Animator and a
        // weapon root.
        controller.Players = Many("Avatar", 4, controller.m_avatarRoot);
        movement.speed = 5;

        health.m_health = health.m_maxHealth = 100;
        health.m_healthBar = Add<Slider>("m_healthBar", player.transform);
        health.PlayerFlame = Add<FlameController>("PlayerFlame", player.transform);
        // FlameController's flame and smoke fields become hidden children of PlayerFlame.
        Fill(health.PlayerFlame, name => Obj(name, health.PlayerFlame.transform, false));
        health.DeathParticles = Obj("DeathParticles", player.transform);

        // Each avatar holds the seven weapons, so only the shown avatar's weapon shows.
        shooting.weaponRoots = controller.Players.Select(avatar =>
        {
            avatar.AddComponent<Animator>();
            var root = Obj("weaponRoot", avatar.transform);
            // weaponRoots[i] lies under Players[i] and holds Weapon0 to Weapon6, seven like the
            // bullet prefabs.
            Many("Weapon", 7, root.transform);
            return root;
        }).ToArray();
        shooting.m_muzzle = At(Obj("m_muzzle", player.transform), new Vector3(0, 1, 0.6f)).transform;
        shooting.m_gunLight = Obj("m_gunLight", shooting.m_muzzle, false);
        shooting.m_gunParticles = Add<ParticleSystem>("m_gunParticles", shooting.m_muzzle);
        var explosion = Prefab("Explosion");
        shooting.m_ballisticPrefab = Enumerable.Range(0, 7).Select(i =>
        {
            var bullet = Prefab("Bullet" + i).AddComponent<Ballistic>();
            // With an enemy's default radius of 0.5, a bullet touches it once their centres are
            // closer than 0.7 on the ground plane.
            bullet.gameObject.AddComponent<Collider>().radius = 0.2f;
            bullet.bulletMovementSpeed = 20;
            // Each index adds 2 damage and 2 range and fires 0.02 s sooner: bullet 0 does 10 every
            // 0.3 s, and bullet 6 does 22 every 0.18 s.
            bullet.bulletDamage = 10 + 2 * i;
            // With RangeDivider at 10, bullet 0 lives 1 s, or 20 units at speed 20, and bullet 6
            // lives 2.2 s, or 44 units.
            bullet.bulletRange = 10 + 2 * i;
            bullet.timeBetweenBullets = 0.3f - 0.02f * i;
            bullet.m_explosionPrefab = explosion;
            return bullet.gameObject;
        }).ToArray();
    }

    static GameObject Enemy(string name, bool chases, Vector3 position)
    {
        var enemy = At(Obj(name), position);
        enemy.tag = "enemy";
        enemy.AddComponent<Collider>();
        if (chases)
        {
            var agent = enemy.AddComponent<NavMeshAgent>();
            agent.speed = 3;
            agent.stoppingDistance = 1.5f;
            enemy.AddComponent<EnemyAICharacterControl>();
        }
        var controller = enemy.AddComponent<EnemyController>();
        enemy.AddComponent<EnemyAnimationController>();
        enemy.AddComponent<Animator>();
        enemy.AddComponent<AudioSource>().clip = new AudioClip { name = "EnemyDeath" };
        controller.m_health = 30;
        controller.bodyMesh = Add<Renderer>("bodyMesh", enemy.transform);
        controller.bodyMesh.materials = new[] { new Material { name = "Skin", mainTexture = new Texture() } };
        // These prefabs are roots, not children of the enemy, so each spawned copy's fields keep
        // pointing at the same prefabs.
        controller.m_explosionParticle = Prefab("m_explosionParticle");
        controller.Coin = Prefab("Coin");
        controller.Coin.tag = "Coin";
        controller.Coin.AddComponent<CoinScript>();
        controller.Coin.AddComponent<Collider>();
        return enemy;
    }

    static void Sound()
    {
        var sound = Add<SoundManager>("SoundManager");
        // Each AudioSource field gets a child of its name carrying the source, and each AudioClip
        // field gets a clip of its name.
        Fill(sound, name => Add<AudioSource>(name, sound.transform));
        Fill(sound, name => new AudioClip { name = name });
        sound.PlayerHitSounds = Enumerable.Range(0, 4).Select(i => new AudioClip { name = "PlayerHit" + i }).ToArray();
    }

    /// <summary>Sets every public field of type T on the component, as the editor's inspector
    /// does, to an object made for that field's name.</summary>
    static void Fill<T>(Component component, Func<string, T> make)
    {
        // GetFields() gives public fields, inherited ones too; only a declared type of exactly T
        // matches, so array fields are left alone.
        foreach (var field in component.GetType().GetFields().Where(f => f.FieldType == typeof(T)))
            field.SetValue(component, make(field.Name));
    }

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var obj = new GameObject(name);
        // The parent setter keeps the world position, so the next line is needed: a new object at
        // the origin under a parent at (0, 15, -8) would otherwise sit at local (0, -15, 8).
        obj.transform.parent = parent;
        obj.transform.localPosition = Vector3.zero;
        // While a scene is built this sends no messages; Engine.Load wakes only the objects that
        // are active once the build ends.
        obj.SetActive(active);
        return obj;
    }

    /// <summary>Prefabs are built inactive, so only their copies run.</summary>
    static GameObject Prefab(string name) => Obj(name, null, false);

    static T Add<T>(string name, Transform parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    static GameObject[] Many(string name, int count, Transform parent, bool active = true) =>
        Enumerable.Range(0, count).Select(i => Obj(name + i, parent, active)).ToArray();

    static GameObject At(GameObject obj, Vector3 position)
    {
        obj.transform.localPosition = position;
        return obj;
    }
}
