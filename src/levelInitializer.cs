/*
 * Unlocks level-select buttons up to the saved current level. It runs once in Start and again each
 * time InAppConsoli raises UnlockLevels, which is subscribed in OnEnable and removed in OnDisable.
 * Both passes make the first currentLevel buttons interactable and hide their second child.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class levelInitializer : MonoBehaviour
{
    public  levelInfo[] levels;
    public int currentLevel;
	// Use this for initialization
	private void OnEnable()
    {
        // The unlock loop reruns whenever UnlockLevels is raised while this menu is enabled.
        InAppConsoli.Instance.UnlockLevels += ResetLocksOfLevels;
    }
    private void OnDisable()
    {
        InAppConsoli.Instance.UnlockLevels -= ResetLocksOfLevels;
    }
    void Start ()
    {
        currentLevel = gameData.GetCurrentLevel();
		Debug.Log("currentLevel"+currentLevel);
        // A saved level of 3 opens levels[0] to levels[2]. A value above levels.Length stops at
        // the array end, and 0 or less opens none.
        for (int i =0 ;i < currentLevel && i < levels.Length; i++)
        {
			Debug.Log("LevelOpened"+i);
            levels[i].GetComponent<Button>().interactable = true;
            // Each level button needs at least two children, or GetChild(1) throws.
            levels[i].transform.GetChild(1).gameObject.SetActive(false);
        }
	}

    void ResetLocksOfLevels()
    {
        currentLevel = gameData.GetCurrentLevel();
        Debug.Log("currentLevel" + currentLevel);
        for (int i = 0; i < currentLevel && i < levels.Length; i++)
        {
            Debug.Log("LevelOpened" + i);
            levels[i].GetComponent<Button>().interactable = true;
            levels[i].transform.GetChild(1).gameObject.SetActive(false);
        }
    }
}
