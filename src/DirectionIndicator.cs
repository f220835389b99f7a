/*
 * Draws an aiming guide under a resting ball: a ring around it and a tapered line pointing away
 * from the camera, both snapped to the ground by downward raycasts. It sits on the ball's root
 * object, which holds the Rigidbody, and it gates the PuttScript on the child "Golf Ball Model".
 * While the ball moves, putting is disabled and both guides are cleared. Once the ball rests,
 * putting is re-enabled only in the free-look view, and the guides are redrawn every frame.
 */
using UnityEngine;

public class DirectionIndicator : MonoBehaviour
{
    public GameObject ball;
    public GameObject PlayerCamera;

    private LineRenderer lineRenderer;
    private LineRenderer circleRenderer;

    public float lineLength = 5f;
    public float radius = 0.21f;
    private Rigidbody rb;
    private PuttScript puttScript;
    public CameraSwitcher cameraSwitcher;

    /// <summary>
    /// Both renderers are built at runtime as children and share one material loaded from
    /// Resources. The line goes from 0.12 wide down to 0; the ring is a constant 0.05.
    /// </summary>
    void Awake()
    {
        GameObject lineObject = new GameObject("Line");
        lineObject.transform.parent = transform;
        lineRenderer = lineObject.AddComponent<LineRenderer>();
        lineRenderer.startWidth = 0.12f;
        lineRenderer.endWidth = 0f;

        GameObject circleObject = new GameObject("Circle");
        circleObject.transform.parent = transform;
        circleRenderer = circleObject.AddComponent<LineRenderer>();
        circleRenderer.startWidth = 0.05f;
        circleRenderer.endWidth = 0.05f;

        Material lineMaterial = Resources.Load("Materials/DirectionalLine") as Material;
        
        if (lineMaterial == null)
        {
            Debug.LogError("Failed to load material");
        }

        lineRenderer.material = lineMaterial;
        circleRenderer.material = lineMaterial;

        // Get the Rigidbody and PuttScript components
        rb = transform.GetComponent<Rigidbody>();
        puttScript = transform.Find("Golf Ball Model").GetComponent<PuttScript>();
    }

    void Update()
    {
        // Disable PuttScript and remove direction line and circle if ball's velocity is greater than 0
        if (rb.velocity.magnitude > 0.001)
        {
            // The 0.001 speed cutoff doubles as the "ball is at rest" test that allows a new putt.
            puttScript.enabled = false;
            RemoveDirectionLine();
            RemoveCircle();
        }
        else
        {
            // The static camera blocks putting, so rest alone does not re-enable PuttScript.
            if(cameraSwitcher.isStaticCameraActive == false)
                { puttScript.enabled = true; }
            
            DrawDirectionLine();
            DrawCircle();   
        }
    }

    void DrawDirectionLine()
    {
        RaycastHit hit;

        // Perform raycast to detect the ground
        if (Physics.Raycast(ball.transform.position, -Vector3.up, out hit))
        {
            Vector3 startPoint = hit.point;
            // The 0.01 lift keeps the line just above the surface it was projected onto.
            startPoint.y += 0.01f;

            // Calculate the direction of the line, accounting for the slope of the surface
            Vector3 direction = Vector3.ProjectOnPlane(ball.transform.position - PlayerCamera.transform.position, Vector3.up).normalized;

            // Adjust the start point to be at the outer edge of the circle
            startPoint += direction * radius;
            // With radius 0.21 and lineLength 5, the line spans from 0.21 to 5.21 units out from
            // the ball's ground point. If the downward raycast misses, the line keeps its last
            // positions.
            Vector3 endPoint = startPoint + direction * lineLength;

            lineRenderer.positionCount = 2;
            lineRenderer.SetPosition(0, startPoint);
            lineRenderer.SetPosition(1, endPoint);
        }
    }

    void DrawCircle()
    {
        int segments = 50;
        // A count of segments + 1 makes the last point repeat the first (angle 2π equals 0), which
        // closes the ring.
        circleRenderer.positionCount = segments + 1;

        for (int i = 0; i <= segments; i++)
        {
            float angle = i * Mathf.PI * 2f / segments;
            Vector3 pointOnCircle = ball.transform.position + new Vector3(Mathf.Cos(angle), 0f, Mathf.Sin(angle)) * radius;

            RaycastHit hit;
            if (Physics.Raycast(pointOnCircle, -Vector3.up, out hit))
            {
                // Each ring point is dropped onto the ground below it, so the ring follows slopes.
                // A point with no ground beneath stays at ball height.
                pointOnCircle = hit.point;
                pointOnCircle.y += 0.01f;
            }

            circleRenderer.SetPosition(i, pointOnCircle);
        }
    }

    void RemoveDirectionLine()
    {
        lineRenderer.positionCount = 0;
    }

    void RemoveCircle()
    {
        circleRenderer.positionCount = 0;
    }
}
