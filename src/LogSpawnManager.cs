/*
 * Spawns a log at a fixed point on Start and then every spawnInterval seconds. Each log gets its
 * own coroutine that slides it in the chosen direction and destroys it after logLifetime. With the
 * defaults of 4 and 7.5, two logs are usually on the course at once.
 */
using UnityEngine;

public class LogSpawnManager : MonoBehaviour
{
    public GameObject logPrefab;   // Assign the log prefab in the Inspector
    public Transform spawnPoint;   // Where the logs will spawn
    public float spawnInterval = 4f;  // The interval between log spawns
    public float logSpeed = 4f;   // The speed at which logs will move
    public float logLifetime = 7.5f;  // The lifetime of a log before it gets destroyed
    public LogMovementDirection movementDirection = LogMovementDirection.Right;  // Movement direction enum

    /// <summary>
    /// Seconds since the last spawn.
    /// </summary>
    private float timer = 0f;

    private void Start()
    {
        // Spawn the first log immediately
        SpawnLog();
    }

    void Update()
    {
        timer += Time.deltaTime;

        if (timer >= spawnInterval)
        {
            SpawnLog();
            // The timer is reset to zero rather than reduced by the interval, so each interval
            // begins on the frame the previous log spawned.
            timer = 0f; // Reset the timer after each spawn interval
        }
    }

    void SpawnLog()
    {
        GameObject log = Instantiate(logPrefab, spawnPoint.position, Quaternion.identity);
        // A kinematic body ignores physics forces, so only the coroutine's translation moves the
        // log while it can still push the ball.
        log.GetComponent<Rigidbody>().isKinematic = true;
        
        // Start a coroutine to handle the log's movement and lifetime
        StartCoroutine(MoveLog(log.transform, logLifetime));
    }

    /// <summary>
    /// The log is moved by Translate rather than through its Rigidbody. At logSpeed 4 over 7.5
    /// seconds, it travels about 30 units before removal.
    /// </summary>
    System.Collections.IEnumerator MoveLog(Transform logTransform, float lifetime)
    {
        float elapsedTime = 0f;
        while (elapsedTime < lifetime)
        {
            // Ensure logTransform still exists before accessing it
            if (logTransform == null)
                yield break;  // Exit out of loop if log no longer exists

            // Move the log in the chosen direction
            Vector3 movement = GetMovementVector(movementDirection);
            // Logs spawn with identity rotation, so the local-space translation runs along the
            // world axis.
            logTransform.Translate(movement * (logSpeed * Time.deltaTime));

            elapsedTime += Time.deltaTime;
            yield return null;
        }

        // Destroy the log after its lifetime has passed
        Destroy(logTransform.gameObject);
    }

    /// <summary>
    /// Maps each LogMovementDirection value to its unit vector, falling back to right.
    /// </summary>
    Vector3 GetMovementVector(LogMovementDirection direction)
    {
        switch (direction)
        {
            case LogMovementDirection.Back:
                return Vector3.back;
            case LogMovementDirection.Down:
                return Vector3.down;
            case LogMovementDirection.Forward:
                return Vector3.forward;
            case LogMovementDirection.Left:
                return Vector3.left;
            case LogMovementDirection.Right:
                return Vector3.right;
            case LogMovementDirection.Up:
                return Vector3.up;
            default:
                return Vector3.right;  // Default case, but should never be used
        }
    }
}
