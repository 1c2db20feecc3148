/*
 * Holds one level's settings, which LevelsController reads: ordered waves with enemy and friendly
 * counts, time and bullet limits, star times, per-star reward, environment index and player start
 * pose.
 */
using UnityEngine;

public class Level : MonoBehaviour
{

    [System.Serializable]
    public class Wave
    {
        public GameObject waveParent;
        public int levelsEnemy, levelsFriendly;
    }

    public Wave[] levelsWave;

    public int levelsTime,environment,star1MinTime, star2MinTime, levelsBullet,levelsCashFor1Star;

    public Transform playerTransform;
}
