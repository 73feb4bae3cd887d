/*
 * Behaves like the enemy bar: it hides at full health, lerps its colour from low to high by fill
 * fraction, and follows the parent plus Offset on screen every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealthBar : MonoBehaviour
{
    public Slider Slider;
    public Color high;
    public Color low;
    public Vector3 Offset;

    public void SetHealth(float health, float maxhealth)
    {
        Slider.gameObject.SetActive(health < maxhealth);
        Slider.value = health;
        Slider.maxValue = maxhealth;

        Slider.fillRect.GetComponentInChildren<Image>().color = Color.Lerp(low, high, Slider.normalizedValue);
    }

    private void Update()
    {
        // Requires a parent transform and a camera tagged MainCamera, otherwise this throws every
        // frame.
        Slider.transform.position = Camera.main.WorldToScreenPoint( transform.parent.position + Offset);
    }
}
