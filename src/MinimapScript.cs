/*
 * Moves the minimap image and an enemy marker every frame, using the world X and Z of the player
 * and the enemy.
 */
using UnityEngine;
 
public class MinimapScript : MonoBehaviour
{
    public float pxForUnityMeter;  // canvas size px / 24 meters 
    public float mapCenterX;
    public float mapCenterZ;
 
    private Transform player;
    private RectTransform myRect;
 
    public GameObject minimapEnemy;
    public Transform enemy;
    public RectTransform enemyRect;

    void OnEnable()
    {
        if(player == null) {
            player = GameObject.FindGameObjectWithTag("Player").transform;
        }
        
        myRect = transform as RectTransform;
        
        Update();
    }
 
    public void initEnemy() {
        minimapEnemy.SetActive(true);
        
        if(enemy == null) {
            enemy = GameObject.FindGameObjectWithTag("Enemy").transform;
        }

        Update();
    }

    void Update()
    {
        if(myRect) {
            // The image shifts by the player's offset from the map center, scaled to pixels: at 10
            // px per unit, a player at x 5 with the center at x 2 gives 30.
            myRect.anchoredPosition = new Vector2( (player.position.x - mapCenterX) * pxForUnityMeter, (player.position.z - mapCenterZ) * pxForUnityMeter);
        }
        
        if(enemy) {
            // The marker sits at the negated enemy-minus-player offset; the enemy is only tracked
            // after initEnemy has found it by tag.
            enemyRect.anchoredPosition = new Vector2(-1.0f * (enemy.position.x - player.position.x) * pxForUnityMeter, -1.0f *(enemy.position.z - player.position.z) * pxForUnityMeter);
        }
    }
}
