/*
 * Singleton over the armor slots; it numbers them by array position and saves each slot's index
 * stack in PlayerPrefs. Keys "selectedArmor{slot}_{n}" hold the entries above the base 0, in
 * order, and a stored 0 ends the list.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmorController : MonoBehaviour
{
    private static ArmorController instance;
    public static ArmorController Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<ArmorController>();

            return instance;
        }
    }

    public Armor[] armor;
    public Armor torse;
    public Material[] materials;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < armor.Length; i++)
        {
            armor[i].armorIndex = i;
        }
        LoadPlayerPrefs();
    }

    // Update is called once per frame
    void Update()
    {

    }

    //load the saved part in the playerprefs
    public void LoadPlayerPrefs()
    {
        // Reads values until the first 0 or missing key, since GetInt defaults to 0. For example,
        // saved 3 then 0 gives [0, 3]. Item 0 therefore cannot be stored above the base.
        for (int i = 0; i < armor.Length; i++)
        {
            int val = -1;
            armor[i].indexes.Clear();
            armor[i].indexes.Add(0);
            int n = 0;
            while (val != 0)
            {
                val = PlayerPrefs.GetInt("selectedArmor" + i + "_" + n);
                if (val != 0)
                {
                    armor[i].indexes.Add(val);
                }
                n++;
            }
            armor[i].Initialize();
        }
    }

    //save the clothe type selected
    public void SavePlayerPrefs()
    {
        // Writes entries 1 to Count-1 to keys 0 to Count-2, then the ending 0. Older keys beyond
        // it stay but are never read back.
        for (int i = 0; i < armor.Length; i++)
        {
            for (int j = 1; j < armor[i].indexes.Count; j++)
            {
                PlayerPrefs.SetInt("selectedArmor" + i + "_" + (j - 1), armor[i].indexes[j]);
            }
            PlayerPrefs.SetInt("selectedArmor" + i + "_" + (armor[i].indexes.Count - 1), 0);
        }
    }
}
