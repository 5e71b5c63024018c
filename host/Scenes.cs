// The scenes, as the Unity editor would hold them: the objects, components and inspector values
// that the scripts read. Art is left out: a panel or icon is a plain object.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Engine.builders["menuScene"] = Menu;
        Engine.builders["LoadingScene"] = () => Make("Loading").AddComponent<loadingScene>();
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
}
