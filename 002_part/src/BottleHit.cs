/*
 * Resolves a shot bottle against the shared LevelsController state. An enemy hit explodes the
 * bottle, stops its StopAnimator loop and lowers the wave's enemy count. It then advances to the
 * next wave, completes the level, or fails it when bullets are gone. A friendly hit spawns a
 * dead-body object 1.5 units above the bottle and costs one star, failing the level at zero stars.
 * In both cases the parent collider is disabled, so it no longer takes part in collisions or
 * raycasts.
 */
using UnityEngine;

public class BottleHit : MonoBehaviour
{
    public GameObject freindlyDeadBody;
    public Collider ParentCollider;
    public bool isEnemy;
    public void ApplyHitAnim()
    {
        if (isEnemy)
        {			
            GetComponent<ExplodingFruit>().Explode();
            if(GetComponent<StopAnimator>())
            {
                GetComponent<StopAnimator>().stopAnimatorOnGetShot();
                GetComponent<StopAnimator>().CancelInvoke();
            }

            LevelsController.instence.wavesEnemy--;


            if (LevelsController.instence.wavesEnemy <= 0)
            {
                // levelsWave is a zero-based index. With three waves, the level completes when the
                // cleared wave is index 2 (2+1 >= 3). Otherwise the next wave's counts are loaded
                // and its parent is activated.
                if ((LevelsController.instence.levelsWave+1) >= (LevelsController.instence.currentLevel.levelsWave.Length))

                {

                    LevelsController.instence.LevelComplete();
                }
                else
                {

                    LevelsController.instence.levelsWave++;
                    LevelsController.instence.wavesEnemy = LevelsController.instence.currentLevel.levelsWave[LevelsController.instence.levelsWave].levelsEnemy;
                    LevelsController.instence.wavesFriendly = LevelsController.instence.currentLevel.levelsWave[LevelsController.instence.levelsWave].levelsFriendly;
                    LevelsController.instence.currentLevel.levelsWave[LevelsController.instence.levelsWave].waveParent.SetActive(true);
                }

            }else if(LevelsController.instence.wavesEnemy > 0 && LevelsController.instence.levelsBullet <= 0)
            {
                LevelsController.instence.LevelFaild();
            }

            ParentCollider.enabled = false;
        }
        else
        {
            GameObject anim = Instantiate(freindlyDeadBody,this.transform.position+new Vector3(0,1.5f,0),this.transform.rotation) as GameObject;

            LevelsController.instence.wavesFriendly--;
            LevelsController.instence.levelsStar--;

            if(LevelsController.instence.levelsStar <= 0)
            {
                LevelsController.instence.LevelFaild();
            }

             ParentCollider.enabled = false;
        }


    }
}
