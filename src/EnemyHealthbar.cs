/*
 * A world-anchored health slider that hides at full health, tints from low to high by fill
 * fraction, and follows its parent on screen every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealthbar : MonoBehaviour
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

        // Example: 25000 of 100000 gives a normalizedValue of 0.25, a colour a quarter of the way
        // from low to high.
        Slider.fillRect.GetComponentInChildren<Image>().color = Color.Lerp(low, high, Slider.normalizedValue);
    }

    private void Update()
    {
        Slider.transform.position = Camera.main.WorldToScreenPoint(transform.parent.position + Offset);
    }
}
