// The scenes, as the Unity editor would hold them: the objects, components and inspector values
// that the scripts read. Art is left out: a panel or icon is a plain object.
using CnControls;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public static class Scenes
{
    public static void Register()
    {
        Engine.builders["menuScene"] = Menu;
        Engine.builders["LoadingScene"] = () => Make("Loading").AddComponent<loadingScene>();
        Engine.builders["ArmyRobotGamePlay"] = Gameplay;
        Engine.builders["FirebaseDemo"] = () => Make("FirebaseDemo").AddComponent<FirebaseDemo>();
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent?.transform);
        g.transform.position = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    static T With<T>(string name, GameObject parent = null, bool active = true) where T : Component => Make(name, parent, active).AddComponent<T>();

    static void Menu()
    {
        var menu = With<menus>("Menu");
        menu.btnClicked = menu.gameObject.AddComponent<AudioSource>();
        menu.playBtn = With<Button>("Play");
        menu.levelSelection = Make("LevelSelection", active: false);
        menu.missionSelection = Make("MissionSelection", active: false);
        menu.ExitDialogue = Make("ExitDialogue", active: false);
        With<SocialMediaHandler>("SocialMedia").oneSignalAppId = "host-app";
        var levels = With<levelInitializer>("Levels");
        levels.levels = new levelInfo[20];
        var missions = new GameObject[4];
        for (int m = 0; m < 4; m++) missions[m] = Make("Mission" + (m + 1), active: false);
        (menu.mission1, menu.mission2, menu.mission3, menu.mission4) = (missions[0], missions[1], missions[2], missions[3]);
        for (int i = 0; i < 20; i++)
        {
            var level = levels.levels[i] = With<levelInfo>("Level" + (i + 1), missions[i / 5]);
            level.levelNumb = i + 1;
            level.gameObject.AddComponent<Button>().interactable = false;
            level.openState = Make("Open", level.gameObject);
            level.closedState = Make("Lock", level.gameObject);
        }
    }

    static void Gameplay()
    {
        var hud = With<hudscript>("HUD");
        hud.btnClicked = hud.gameObject.AddComponent<AudioSource>();
        hud.completeSound = With<AudioSource>("CompleteSound");
        hud.failedSound = With<AudioSource>("FailedSound");
        hud.levelReward = 100;
        hud.missionDetails = Make("MissionDetails");
        hud.gameScreen = Make("GameScreen", active: false);
        hud.pauseScreen = Make("PauseScreen", active: false);
        hud.levelFailed = Make("LevelFailed", active: false);
        hud.levelComplete = Make("LevelComplete", active: false);
        hud.completeReward = With<Text>("CompleteReward", hud.levelComplete);
        hud.JumpPanel = Make("JumpPanel", active: false);
        var screen = hud.gameScreen;
        hud.hudtext = With<Text>("Score", screen);
        hud.timeBar = With<Image>("TimeBar", screen);
        hud.healthBar = With<Image>("HealthBar", screen);
        hud.JumpText = With<Text>("JumpText", screen);
        hud.JumpButton = With<Button>("JumpButton", screen).gameObject;
        hud.JumpRewardedButton = Make("JumpRewardedButton", screen);
        hud.GamePlayObjects = new[] { hud.JumpButton, Make("FireButton", screen) };
        hud.robotControls = Make("RobotControls", screen);
        hud.bikeControls = Make("BikeControls", screen);
        hud.carControls = Make("CarControls", screen);
        hud.heliControls = Make("HeliControls", screen);
        hud.miniMap = Make("MiniMap", screen, false);
        hud.SwipeHand = Make("SwipeHand", screen, false);
        (hud.moveText = With<Text>("MoveText", screen, false).gameObject).GetComponent<Text>().text = "Drag to move";
        (hud.lookText = With<Text>("LookText", screen, false).gameObject).GetComponent<Text>().text = "Swipe to look";
        hud.crosshair = hud.crossHair = Make("Crosshair", null, false, Screen.width / 2, Screen.height / 2);

        var bullet = Make("Bullet");
        bullet.AddComponent<BulletScript>();
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<Collider>();
        Engine.Prefab(bullet);
        hud.bulletPrefab = bullet;
        var explosion = Make("CarExplosion");
        Engine.Prefab(explosion);
        var enemy = Make("Enemy");
        enemy.tag = "EnemyRobot";
        enemy.AddComponent<Collider>().radius = 1;
        enemy.AddComponent<NavMeshAgent>().enabled = false;
        enemy.AddComponent<EnemyAI>().enabled = false;
        enemy.AddComponent<heliRandomPatrol>().enabled = false;
        enemy.AddComponent<HealthManager>();
        enemy.AddComponent<enemyRobotAI>();
        Engine.Prefab(enemy);

        var player = hud.player = Make("Player");
        player.tag = "Player";
        player.AddComponent<ThidPersonExampleController>();
        player.AddComponent<healthController>().healthBar = hud.healthBar;
        player.AddComponent<Animator>();
        player.AddComponent<Collider>();
        player.AddComponent<JumpDestruction>().CarDestructionEffect = explosion;
        player.AddComponent<RobotTransformation>();
        hud.bulletSpawnPoints = new[] { Make("SpawnLeft", player, true, -0.8f, 1.2f, 0.5f).transform, Make("SpawnRight", player, true, 0.8f, 1.2f, 0.5f).transform };

        var rig = With<RotateCamera>("CameraRig");
        rig.OriginTransform = rig.transform;
        rig.touchpad = With<Touchpad>("Touchpad");
        var cam = Make("MainCamera", rig.gameObject, true, 0, 0.7f, -5);
        cam.tag = "MainCamera";
        hud.mainCamera = cam.AddComponent<Camera>();
        var zoom = cam.AddComponent<CameraZoomIn>();
        zoom.crosshair = hud.crosshair;
        zoom.red = Make("RedMarker", screen, false);
        zoom.zoomedPos = Make("ZoomedPos", null, true, 0, 0.7f, -2).transform;
        zoom.originalCamPos = Make("OriginalCamPos", null, true, 0, 0.7f, -5).transform;
        zoom.tempCrosshairPos = Make("CrosshairHome", null, true, Screen.width / 2, Screen.height / 2);
        zoom.bikeTransformBtn = Make("BikeButton", screen);
        zoom.carTransformBtn = Make("CarButton", screen);
        zoom.heliTransformationBtn = Make("HeliButton", screen);

        var gun = player.AddComponent<instantiateBullet>();
        (gun.robotBullet, gun.bulletPoint, gun.crossHair, gun.mainCamera) = (bullet, Make("Muzzle", player, true, 0, 1, 0.6f).transform, hud.crosshair, hud.mainCamera);
        var weapons = With<WeaponController>("Weapons");
        weapons.WeaponLists = new[] { Make("Gun", weapons.gameObject), Make("Rifle", weapons.gameObject), Make("Rocket", weapons.gameObject) };

        var spawner = With<levelSpawner>("Spawner");
        (spawner.Player, spawner.Enemy, spawner.instructions) = (player, new[] { enemy }, With<Text>("Instructions", hud.missionDetails));
        var car = Make("EnemyCar", null, true, 6, 0, 10);
        car.tag = "EnemyCar";
        car.AddComponent<Collider>().radius = 1;
        var copter = Make("EnemyCopter", null, true, -6, 5, 20);
        copter.tag = "enemyCopter";
        copter.AddComponent<Collider>().radius = 1;
        copter.AddComponent<enemyCopterAI>().enabled = false;
        copter.AddComponent<NavMeshAgent>().enabled = false;
        Make("Pointer", null, true, 0, 3, 0).AddComponent<MakeThisLookAt>();
    }
}
