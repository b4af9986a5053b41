/*
 * Animates a popup that grows in when enabled and shrinks away when dismissed. It shows a wheel
 * sprite chosen by how many event wheels the player has collected.
 */
using UnityEngine;
using UnityEngine.UI;

public class HalloweenPopUp : MonoBehaviour
{

    public Image unlockedWheelImage;
    public Sprite batWheel;
    public Sprite evilPumpkinWheel;
    public Button dismissButton;

    private Vector3 targetScale;
    private bool opening;
    private Vector3 openScale = new Vector3(1f,1f,1f);
    private Vector3 closeScale = new Vector3(0.1f,0.1f,0.1f);
    private float changeScaleSpeed = 5f;

    void Start()
    {
        dismissButton.onClick.AddListener(CloseDialog);
    }

    private void OnEnable()
    {
        // Only counts of 1 and 2 change the sprite; any other count keeps the sprite already set.
        if (Crusher.Core.Player.Instance.collectedEventWheels == 1)
        {
            unlockedWheelImage.sprite = batWheel;
        }
        else if (Crusher.Core.Player.Instance.collectedEventWheels == 2)
        {
            unlockedWheelImage.sprite = evilPumpkinWheel;
        }

        targetScale = openScale;
        opening = true;
    }

    /// <summary>
    /// Scale changes by 5 per second on each axis and only x is compared, so growing from 0.2 to 1
    /// takes about 0.16 s. Closing deactivates the popup once x drops below 0.2. Because OnEnable
    /// does not reset the scale, the next opening starts from there.
    /// </summary>
    void Update()
    {
        if (transform.localScale.x < targetScale.x && opening == true)
        {
            transform.localScale += new Vector3(changeScaleSpeed, changeScaleSpeed, changeScaleSpeed)*Time.deltaTime;
        }
        else if (transform.localScale.x > targetScale.x && opening == false)
        {
            transform.localScale -= new Vector3(changeScaleSpeed, changeScaleSpeed, changeScaleSpeed) * Time.deltaTime;
            if (transform.localScale.x < closeScale.x + 0.1)
            {
                gameObject.SetActive(false);
            }
        }
    }

    private void CloseDialog()
    {
        targetScale = closeScale;
        opening = false;
    }

}
