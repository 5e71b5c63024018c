/*
 * Builds the selected level when the scene starts. Start resets the kill counters, finds the HUD
 * and calls Spawning. Spawning loads the levelDetails resource for Constants.selectedLevel, places
 * the player, records the enemy and copter totals and spawns one random enemy prefab at each enemy
 * marker with that marker's ranges. It then sets the instruction text and the HUD timer.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandardAssets.Cameras
{
    public class levelSpawner : MonoBehaviour
    {
        levelDetails levelDef;
        public GameObject Player;
        public GameObject[] Enemy;
        hudscript hud;
        public int currentLvl;
        public Text instructions;

        // Start is called before the first frame update
        void Start()
        {
            
            Constants.enemiesKilled = 0;
            Constants.enemyCoptersKilled = 0;
            // The HUD must be found before Spawning, which writes its totalTime.
            hud = FindObjectOfType<hudscript>();
            Spawning();
        }

        // Update is called once per frame
        void Update()
        {
            
        }
        public void Spawning()
        {
            // For example, selectedLevel 2 loads the resource at LevelDetails/lvl2.
            levelDef = Resources.Load("LevelDetails/lvl" + Constants.selectedLevel, typeof(levelDetails)) as levelDetails;
            Player.transform.position = levelDef.player.position;
            Player.transform.rotation = levelDef.player.rotation;
            if(levelDef.enemies != null)
                Constants.totalEnemies = levelDef.enemies.Length;
            if (levelDef.enemyCopter != null)
                Constants.totalEnemyCopters = levelDef.enemyCopter.Length;

                foreach (enemyData enemy in levelDef.enemies)
            {
                // Random.Range with ints excludes the upper bound, so with three prefabs ind is 0,
                // 1 or 2.
                int ind = Random.Range(0, Enemy.Length);
                GameObject g = Instantiate(Enemy[ind]);
                g.transform.position = enemy.transform.position;
                // The agent is warped to the marker and only then enabled, so it starts from the
                // marker's spot.
                g.GetComponent<UnityEngine.AI.NavMeshAgent>().Warp(enemy.transform.position);
                g.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
                g.GetComponent<EnemyAI>().chaseRange = enemy.followDistance;
                g.GetComponent<EnemyAI>().attackRange = enemy.attackThreshold;
            }
            instructions.text = levelDef.mainString;
            hud.totalTime = levelDef.timer;
        }
    }
}
