/*
 * Damage number popup. On Start it activates itself, writes Value into its child Text and destroys
 * itself after 0.6 seconds, so Value must be set before Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageObject : MyBehaviour
{
    public int Value { get; set; }

    void text(string value)
    {
        Text label = this.GetComponentInChildren<Text>();
        if (label)
        {
            label.text = value;
        }
    }

    void Start()
    {
        this.gameObject.SetActive(true);
        text(string.Empty + Value);
        Destroy(this.gameObject, 0.6f);
    }
}
