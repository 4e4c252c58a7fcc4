/*
 * Drives one platform in a stacking sequence: ActivatePlatform takes the next ID after the
 * previous platform, places it spawnDistance away on an axis chosen by ID parity and on top of
 * that platform, then starts the Move coroutine. Move slides it back and forth along that axis
 * until isActive is cleared. The previous platform's position and renderer bounds must already be
 * final when this platform is activated.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Platform : MonoBehaviour
{
    [Header("Debug")]
    public bool isActive;
    public int ID;
    [HideInInspector] public float platformHeight;

    public float spawnDistance = 10f;
    public float spawnHeight = 20f;
    public float explosionForce = 3f;

    /// <summary>
    /// Saved in Awake so each Move call starts from the base speed instead of compounding earlier
    /// increases or sign flips.
    /// </summary>
    private float originalSpeed;

    [Header("Speed Settings")]
    public float movementSpeed = 0.3f;
    public int floorMultiplier = 10;
    public float speedMultiplier = 0.1f;
    public Vector3 movementDirection = Vector3.forward;

    private void Awake()
    {
        originalSpeed = movementSpeed;
    }

    public void ApplyNewShape(Vector3[] newVertices, Vector2[] newUVs)
    {
        Mesh mesh = gameObject.GetComponent<MeshFilter>().mesh;
        mesh.vertices = newVertices;
        mesh.uv = newUVs;
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
        mesh.Optimize();
    }

    public IEnumerator Move()
    {
        movementSpeed = originalSpeed;
        // ID / floorMultiplier is integer division, so speed rises one step per floorMultiplier
        // IDs; with defaults ID 25 gives 0.3 + 2 * 0.1 = 0.5.
        movementSpeed += Mathf.Abs(Mathf.FloorToInt(ID / floorMultiplier) * speedMultiplier);

        while (isActive)
        {
            // Reverses only when past a limit and still heading outward, so a platform beyond the
            // edge is not flipped again every frame.
            if ((transform.position.x < -spawnDistance || transform.position.z < -spawnDistance) && movementSpeed < 0
                || (transform.position.x > spawnDistance || transform.position.z > spawnDistance) && movementSpeed > 0)
            {
                movementSpeed *= -1;
            }

            transform.position += movementDirection * movementSpeed * Time.deltaTime;
            yield return null;
        }
    }

    public void ActivatePlatform(Platform previousPlatform)
    {
        ID = previousPlatform.ID + 1;
        // A renderer's bounds are empty while its object is inactive, so the height is read after activation.
        gameObject.SetActive(true);
        platformHeight = gameObject.GetComponent<MeshRenderer>().bounds.size.y;

        SmartActivationPlacement(previousPlatform.transform.position, previousPlatform.GetComponent<MeshRenderer>().bounds.extents.y);

        // Fits the collider to the mesh's local bounds so it follows any shape set by
        // ApplyNewShape.
        gameObject.GetComponent<BoxCollider>().center = GetComponent<MeshFilter>().mesh.bounds.center;
        gameObject.GetComponent<BoxCollider>().size = GetComponent<MeshFilter>().mesh.bounds.size;

        isActive = true;
        StartCoroutine(Move());
    }

    public void SmartActivationPlacement(Vector3 previousPlatformPosition, float previousExtentY)
    {
        // Even IDs come from the negative x side and odd IDs from the negative z side, so
        // consecutive platforms alternate axes.
        Vector3 direction = ID % 2 == 0 ? Vector3.left : Vector3.back;

        transform.position = new Vector3((direction.x * spawnDistance) + previousPlatformPosition.x, previousPlatformPosition.y + previousExtentY + platformHeight * 0.5f, (direction.z * spawnDistance) + previousPlatformPosition.z);
        movementDirection = -direction;
    }

    public void PositionPlatform(Platform previousPlatform)
    {
        float previousExtentY = previousPlatform.GetComponent<MeshRenderer>().bounds.extents.y;
        // Keeps x and z and only restacks the height; clearing isActive ends the Move loop on its
        // next iteration.
        transform.position = new Vector3(transform.position.x, previousPlatform.transform.position.y + previousExtentY + platformHeight * 0.5f, transform.position.z);

        isActive = false;
    }

    public void ChangeColour()
    {
        // Works on a copy so the new colour applies to this renderer alone.
        Material material = new(gameObject.GetComponent<Renderer>().material);
        material.color = new Color(Random.Range(0.2f, 0.8f), Random.Range(0.2f, 0.8f), Random.Range(0.2f, 0.8f));
        gameObject.GetComponent<Renderer>().material = material;
    }

    public void ChangeColourLerp(Color startColour, Color targetColour)
    {
        Renderer renderer = gameObject.GetComponent<Renderer>();
        Material material = new(renderer.material);
        // ID % 10 * 0.1 cycles the blend from 0 to 0.9 every ten IDs; ID 13 lands 0.3 of the way
        // to targetColour.
        material.color = Color.Lerp(startColour, targetColour, ID % 10 * 0.1f);
        renderer.material = material;
    }
}
