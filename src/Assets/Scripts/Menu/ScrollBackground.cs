/*
 * Recycles child background layers so the background scrolls upward without end. When the camera
 * comes within viewZone of the top layer, the bottom layer moves to sit backgroundSize above it.
 * The layers form a ring in child order, and downIndex and upIndex mark the bottom and the top.
 */
using UnityEngine;

public class ScrollBackground : MonoBehaviour
{
    public float backgroundSize;
    private Transform cameraTransform;
    private Transform[] layers;
    private float viewZone = 0.15f;
    private int upIndex;
    private int downIndex;

    // Use this for initialization
    void Start()
    {
        cameraTransform = Camera.main.transform;
        layers = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            layers[i] = transform.GetChild(i);
        }
        downIndex = 0;
        // Child order must run from bottom to top.
        upIndex = layers.Length - 1;
    }

    void Update()
    {
        if (cameraTransform.position.y > layers[upIndex].transform.position.y - viewZone)
        {
            ScrollUp();
        }
    }

    void ScrollUp()
    {
        // Vector3.up * y sets x and z to 0. Example: with the top layer at y = 10 and
        // backgroundSize 5, the bottom layer moves to (0, 15, 0) and becomes the top.
        layers[downIndex].position = Vector3.up * (layers[upIndex].position.y + backgroundSize);
        upIndex = downIndex;
        downIndex++;
        if (downIndex >= layers.Length)
        {
            downIndex = 0;
        }
    }
}
