/*
 * Draws a laser beam with a LineRenderer from this object along its forward direction. A type-1
 * beam flashes briefly and a type-2 beam stays on. Shoot switches the renderer on, and LateUpdate
 * switches expired type-1 beams off. For a visible beam, LateUpdate then raycasts up to 100 units,
 * sets the beam end at the hit distance or at 200, and scrolls and scales the textures to that
 * length.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(LineRenderer))]
public class LaserScope : MonoBehaviour
{
    public float scrollSpeed = 0.5f;
    public float pulseSpeed = 1.5f;
    public float noiseSize = 1.0f;
    public float maxWidth = 0.003f;
    public float minWidth = 0.002f;

    private float aniDir = 1.0f;


    LineRenderer lRenderer;

    private float m_enableTime;

    /// <summary>
    /// How long a type-1 flash stays lit; Start replaces it with a random 0.2 to 0.4 seconds.
    /// </summary>
    private float m_enableTimeC = 0.2f;

    Renderer m_render;

    /// <summary>
    /// Set through the BULLET_LINE target event; it picks which of every five shots this beam may
    /// flash on.
    /// </summary>
    int m_number;

    public int m_laserType = 1;
    void Awake()
    {
        vp_TargetEvent<int>.Register(gameObject,EventName.BULLET_LINE,SetNumber);

        m_render = GetComponent<Renderer>();

        lRenderer = GetComponent<LineRenderer>();
        lRenderer.enabled = false;

    }

    void SetNumber(int number)
    {
        m_number = number;
    }
    void Start()
    {
        ChoseNewAnimationTargetCoroutine();

        m_enableTimeC = Random.Range(0.2f, 0.4f);
    }

    IEnumerator ChoseNewAnimationTargetCoroutine()
    {
        while (true)
        {
            float newTargetAniDir = Random.Range(0.2f, 0.2f);
            aniDir = aniDir * 0.2f;
            aniDir += newTargetAniDir * 0.1f;

            yield return 0;

            float newTargetMinWidth = Random.Range(0.2f, 0.2f);
            minWidth = minWidth * 0.2f;
            minWidth += newTargetMinWidth * 0.2f;

            yield return new WaitForSeconds(1 + Random.value * 2.0f - 1.0f);
        }
    }

    public void Shoot(int count)
    {
        if (m_laserType == 1 && count == -1)
        {
            lRenderer.enabled = false;
            return;
        }

        if (m_laserType == 1)
        {
            // With m_number 7, 7 % 5 = 2, so counts 3, 8, 13 qualify; the C# remainder keeps its
            // sign, so count 0 gives -1 and matches no non-negative number.
            if ((count - 1) % 5 == m_number % 5)
            {
                // The integer Range excludes 100, so values run from 1 to 99 and 49 of them pass;
                // a beam that is already lit is not extended.
                int random = Random.Range(1, 100);
                if ((!lRenderer.enabled) && random < 50)
                {
                    lRenderer.enabled = true;
                    m_enableTime = Time.time + m_enableTimeC;
                }
            }
        }
        else if (m_laserType == 2)
        {
            lRenderer.enabled = true;
        }
    }
    void LateUpdate()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        if (m_laserType == 1)
        {
            if (Time.time > m_enableTime)
            {
                lRenderer.enabled = false;
            }
        }
        else if (m_laserType == 2)
        {
            lRenderer.enabled = true;
        }

        if (!lRenderer.enabled)
        {
            return;
        }

        RaycastHit hit;
        Ray ray = new Ray(transform.position, transform.forward);
        // The result is not checked; when nothing is hit, hit keeps its default and hit.transform
        // is null, which selects the 200-unit branch.
        Physics.Raycast(ray, out hit, 100, Layers.Mask.BulletBlockers);

        // The offset accumulates every frame, so the main texture keeps scrolling at aniDir ×
        // scrollSpeed units per second.
        var finalAniDir = m_render.material.mainTextureOffset.x + Time.deltaTime * aniDir * scrollSpeed;
        m_render.material.mainTextureOffset = new Vector2(finalAniDir, 0);
        m_render.material.SetTextureOffset("_NoiseTex", new Vector2(-Time.time * aniDir * scrollSpeed, 0));


        float ping = Mathf.PingPong(Time.time * pulseSpeed, 1.0f);
        ping = Mathf.Max(minWidth, ping) * maxWidth;

        lRenderer.SetWidth(maxWidth, minWidth);
        if (hit.transform)
        {
             // Only point 1 is moved, to hit.distance along Vector3.forward, so the beam ends
             // where the ray hit.
             lRenderer.SetPosition(1,  hit.distance * Vector3.forward);

            // Texture repeats scale at 0.1 per unit to keep tiling density constant; a 20-unit
            // beam gets an x scale of 2.
            m_render.material.mainTextureScale = new Vector2(0.1f * hit.distance, noiseSize);
            m_render.material.SetTextureScale("_NoiseTex", new Vector2(0.1f * hit.distance * noiseSize, noiseSize));
        }
        else
        {
            // With no hit, the beam is drawn 200 units long, giving an x scale of 20.
            float dis = 200;
            lRenderer.SetPosition(1,  dis * Vector3.forward);

            m_render.material.mainTextureScale = new Vector2(0.1f * dis, noiseSize);
            m_render.material.SetTextureScale("_NoiseTex", new Vector2(0.1f * dis * noiseSize, noiseSize));
        }

    }

    void OnDestroy()
    {
        vp_TargetEvent<int>.Unregister(gameObject, EventName.BULLET_LINE, SetNumber);

    }
}
