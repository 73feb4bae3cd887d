using UnityEngine;

/// <summary>
/// Follows the player, clamped to a rectangle so the view stays inside level bounds.
/// </summary>
public class MiscariCamera : MonoBehaviour
{
    GameObject Player;
    public float xMin, xMax, yMin, yMax;

    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Clamp the camera position to the screen boundaries
        float x = Mathf.Clamp(Player.transform.position.x, xMin, xMax);
        float y = Mathf.Clamp(Player.transform.position.y, yMin, yMax);
        // Keeps the camera's own z so it stays in front of the 2D scene.
        gameObject.transform.position = new Vector3(x, y, gameObject.transform.position.z);
    }
}
