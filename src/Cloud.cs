/*
 * Drifts a UI element right by a small random step each frame. Past x 200 it jumps back by 900 and
 * picks a new random y and z.
 */
using UnityEngine;

public class Cloud : MonoBehaviour {

    RectTransform m_rect;

    private float Count
    {
        get;
        set;
    }
    // Use this for initialization
    float y;
    float z;
    void Start () {
        m_rect = this.GetComponent<RectTransform>();
        // Initial height is 0 to 199; later wraps use 0 to 799.
        y = Random.Range(0, 200);
    }
	
	// Update is called once per frame
	void Update () {
        m_rect.transform.position = new Vector3(Count, y, z);
        Count += Random.Range(0.01f,0.08f);
        if (Count > 200)
        {
            Count -= 900;
            y = Random.Range(0, 800);
            z = Random.Range(0, 800);
        }
	}
}
