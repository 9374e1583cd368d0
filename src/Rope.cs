/*
 * Draws a straight line between two transforms and updates both ends every frame. The line is
 * hidden whenever the ends are more than 5 units apart.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class Rope : MonoBehaviour
{
    public Transform startPosition;
    public Transform endPosition;
    [HideInInspector]
    public LineRenderer lr;
    Vector3[] positions;
    public float width = 0.05f;

    void Start()
    {
        // Both transforms must be assigned before Start, because their positions are read
        // immediately.
        positions = new Vector3[] { startPosition.position, endPosition.position };
        lr = GetComponent<LineRenderer>();
        lr.SetPositions(positions);
        lr.SetWidth(width, width);
    }

    void Update()
    {
        positions = new Vector3[] { startPosition.position, endPosition.position };
        lr.SetPositions(positions);

        // For example, a distance of 5.2 hides the line and 4.9 shows it again.
        if (Vector3.Distance(startPosition.position, endPosition.position) > 5f)
        {
            lr.enabled = false;
        }
        else
        {
            lr.enabled = true;
        }
    }
}
