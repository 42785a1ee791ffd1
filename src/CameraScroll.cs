/*
 * Scrolls this object along its local left axis each frame at a speed the slider sets, and snaps
 * world x back to 0 once it passes 112.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraScroll : MonoBehaviour
{
    public Slider speedSlider;
    public float moveSpeed = 0.5f;

    void Start()
    {
        speedSlider.onValueChanged.AddListener(delegate { ChangeSpeed(); });
    }
    void Update()
    {
        // Scaling by deltaTime makes moveSpeed units per second.
        transform.Translate(Vector3.left * (Time.deltaTime * moveSpeed));
        if (transform.position.x > 112)
        {
            transform.position = new Vector3(0, transform.position.y, transform.position.z);
        }
    }


    void ChangeSpeed()
    {

        moveSpeed = speedSlider.value;

    }
}
