/*
 * Builds one country_list entry under this object for each name in MASTER.COUNTRY_TBL. Each entry
 * gets its button name, its label, and a flag sprite loaded from ranking/64/ plus the country
 * name.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountryList : MonoBehaviour
{
    public GameObject m_config;

    void Start()
    {
        foreach (string country in MASTER.COUNTRY_TBL)
        {
            GameObject country_list = (GameObject)Resources.Load("prefab/country_list");
            GameObject country_list_game = Instantiate(country_list);
            country_list_game.SetActive(true);
            country_list_game.transform.SetParent(this.gameObject.transform);
            btnCountryList btn = country_list_game.GetComponent<btnCountryList>();
            // Entries without a btnCountryList still get a label and a flag.
            if (btn)
            {
                btn.Name = country;
            }
            RectTransform rect = country_list_game.GetComponent<RectTransform>();
            // Resets the scale to 1 after reparenting, because SetParent keeps world scale by
            // default and can leave the entry scaled by its parent.
            Vector3 scale = rect.localScale;
            scale.x = 1.0f;
            scale.y = 1.0f;
            scale.z = 1.0f;
            rect.localScale = scale;
            Text label = country_list_game.GetComponentInChildren<Text>();
            label.text = country;
            foreach (Transform child in country_list_game.transform)
            {
                // Each direct child's Image gets the same flag sprite.
                Image flag = child.GetComponent<Image>();
                flag.sprite = Resources.Load<Sprite>("ranking/64/" + country);
            }
        }
    }

    void Update()
    {
    }
}
