using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Fires at the screen centre: while a level runs (its HUD takes input), each press of Fire spends
/// one bullet and hits the BottleHit target the shot lands on.
/// </summary>
public class BottleShooter : MonoBehaviour
{
    void Update()
    {
        if (!CrossPlatformInputManager.GetButtonDown("Fire") || !GamePlayUIController.instence.hudCanvasGroup.interactable || LevelsController.instence.levelsBullet <= 0)
            return;
        LevelsController.instence.levelsBullet--;
        RaycastHit hit;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2)), out hit, Mathf.Infinity) && hit.collider.GetComponent<BottleHit>())
            hit.collider.GetComponent<BottleHit>().ApplyHitAnim();
    }
}
