using UnityEngine;

public class Line : MonoBehaviour
{
    public LineRenderer lineRenderer;

    private Transform center;

    // Use this for initialization
    void Start()
    {
        center = GameObject.FindGameObjectWithTag("center").transform;

        lineRenderer.SetVertexCount(2);
    }

    // Update is called once per frame
    void Update()
    {
        lineRenderer.SetPosition(0, center.position);
        lineRenderer.SetPosition(1, transform.position);
        lineRenderer.sortingOrder = 100;
    }
}
