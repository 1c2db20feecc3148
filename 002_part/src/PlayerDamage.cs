/*
 * Lowers player health by each hit and shows it on a fill bar, where fill is health over 100 (75
 * health gives 0.75). After a hit it fades in a blood overlay for two seconds, and it reports the
 * death to the GamePlayController once health falls below 1.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
public class PlayerDamage : MonoBehaviour
{

    public float PlayerHealth = 100;

    public GamePlayController GC;

    public Image HealthBar, bloodEffect;
    bool getAttack;

    void Start()
    {
        if (GC == null)
        {
            GC = FindObjectOfType<GamePlayController>();
        }

        HealthBar.fillAmount = (PlayerHealth * 1f) / 100f;
    }

    public void Damage(float dmg)
    {
        PlayerHealth -= dmg;

        // The flag blocks a second coroutine, so hits inside the two-second window do not extend
        // the overlay.
        if (!getAttack)
        {
            getAttack = true;
            StartCoroutine(_delay());
        }

        HealthBar.fillAmount = (PlayerHealth * 1f) / 100f;

        // Each hit while health is below 1 calls PlayerDead again.
        if (PlayerHealth < 1)
        {
            HealthBar.fillAmount = 0;

            GC.PlayerDead();
        }


    }
    IEnumerator _delay()
    {
        yield return new WaitForSeconds(2);
        getAttack = false;
    }
    void Update()
    {
        if (getAttack)
        {
            bloodEffect.CrossFadeAlpha(1f, 0.2f, true);
        }
        else
        {
            bloodEffect.CrossFadeAlpha(0f, 0.2f, true);
        }
    }
}
