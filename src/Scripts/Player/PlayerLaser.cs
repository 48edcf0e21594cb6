using UnityEngine;

public class PlayerLaser : MonoBehaviour
{
    public float maxWidth = .01f;
    public float minWidth = .008f;

    private Renderer m_render;
    private LineRenderer lRenderer;
    private float m_enableTime; 
    private float m_enableTimeC;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        m_render = GetComponent<Renderer>();
        lRenderer = gameObject.GetComponent<LineRenderer>();

        m_enableTimeC = Random.Range(0.2f, 0.35f);
        lRenderer.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void LateUpdate()
    {
        if (Time.time - m_enableTime > m_enableTimeC)
        {
            lRenderer.enabled = false;
        }

        if (!lRenderer.enabled)
        {
            return;
        }

        Ray ray = new Ray(transform.position, transform.forward);
        RaycastHit hit;
        Physics.Raycast(ray, out hit, 100.0f, Layers.Mask.BulletBlockers);

        //The reason we want to scroll the main texture is because we don't have enough geometry to justify a noise texture. 
        m_render.material.mainTextureOffset = new Vector2(m_render.material.mainTextureOffset.x + Time.deltaTime * .5f, 0);
        m_render.material.SetTextureOffset("_NoiseTex", new Vector2(-Time.time * .5f, 0));
        lRenderer.SetWidth(minWidth, minWidth);

        if (hit.transform)
        {
            lRenderer.SetPosition(1, hit.distance * 64 * Vector3.forward);

            //linerenderer multiplies the mainTextureScale.x by the distance between the two points. Remove
            //the .1f and you'll see what I mean.
            m_render.material.mainTextureScale = new Vector2(10.1f * hit.distance, 10);
            m_render.material.SetTextureScale("_NoiseTex", new Vector2(10.1f * hit.distance, 10));
        }

        else
        {
            //Because the raycast hit nothing the beam just goes straight as far as the eye can see :P
            float laserDistance = 200;
            lRenderer.SetPosition(1, laserDistance * Vector3.forward);
        }
    }



    public void Shoot(bool _value)
    {
        if (lRenderer)
        {
            lRenderer.enabled = true;
        }

        m_enableTime = Time.time;
    }

    void OnDestroy()
    {
    }
}
