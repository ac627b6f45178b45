/*
 * Acts as a cursor that follows the finger: while a touch is held it sits up and to the left of
 * the touch point, plays intake particles and spawns pooled vortices at most once per vortexDelay,
 * and on release it stops the particles and is parked off-screen.
 */
using UnityEngine;
using PathologicalGames;

public partial class RearSight : MonoBehaviour
{
    [Header("Vortex settings")]
    public Transform vortexPrefab;
    public float vortexDelay = 0.5f;
    public float vortexDuration = 1.5f;

    public Transform intakePoint;
    public ParticleSystem intakeParticles;

    private int simultaneoslyIntakenGhosts;
    private float vortexTimer;
    private SpriteRenderer sprite;
    private Collider2D coll;

    private void OnEnable()
    {
        // Handlers are added here and removed in OnDisable, so a disabled cursor stops reacting to
        // EasyTouch events.
        EasyTouch.On_TouchDown += OnTouchDown;
        EasyTouch.On_TouchUp += OnTouchUp;
    }

    private void OnDisable()
    {
        EasyTouch.On_TouchDown -= OnTouchDown;
        EasyTouch.On_TouchUp -= OnTouchUp;
    }

    // Use this for initialization
    void Awake()
    {
        sprite = GetComponentInChildren<SpriteRenderer>();
        coll = GetComponent<Collider2D>();
        HideRearSight();
    }

    private void OnTouchDown(Gesture gesture)
    {
        transform.position = gesture.GetTouchToWorldPoint(10f) + new Vector3(-1.5f, 1.5f);
        if (!intakeParticles.isPlaying)
        {
            intakeParticles.Play();
        }
        // A spawn resets the timer to vortexDelay; each later touch-down call subtracts one
        // frame's deltaTime until it reaches zero or below.
        if (vortexTimer <= 0)
        {
            Transform vortexInstance = PoolManager.Pools["Vortex"].Spawn(vortexPrefab, transform.position, Quaternion.identity);
            OnVortexSpawn(vortexInstance);
            vortexTimer = vortexDelay;
        }
        else
        {
            vortexTimer -= Time.deltaTime;
        }
    }

    private void OnTouchUp(Gesture gesture)
    {
        if (intakeParticles.isPlaying)
        {
            intakeParticles.Stop();
        }

        if (sprite.enabled && coll.enabled)
        {
            HideRearSight();
        }
    }

    private void HideRearSight()
    {
        // Parking at (1000, 1000) hides it by position without disabling the object.
        transform.position = new Vector2(1000, 1000);
    }
}
