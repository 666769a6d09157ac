/*
 * Manages one armor slot. items lists the pieces that can go there, and indexes is a stack of item
 * indices whose last entry is shown and edited. Each stack depth keeps its own durability in
 * PlayerPrefs. When durability reaches zero the top entry is popped and the piece below takes
 * over. Initialize shows the selected piece, colors it with the torso slot's material and reloads
 * its durability.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Item
{
    public GameObject go;
    public int armor;
    [SerializeField] private float currentArmor = 0;
    public float absorbtion;
    public int price;

    public Armor parent;

    /// <summary>
    /// Every write is either saved or destroys the item. At zero or below the slot pops its top
    /// entry. Otherwise the value is saved per depth: armorIndex 2 with three stack entries writes
    /// "armorHealth2_2".
    /// </summary>
    public float CurrentArmor
    {
        get { return currentArmor; }
        set
        {
            currentArmor = value;
            if (value <= 0)
            {
                parent.DestroyItem();
            }
            else
            {
                PlayerPrefs.SetFloat("armorHealth" + parent.armorIndex + "_" + (parent.indexes.Count - 1), currentArmor);
            }
        }
    }
}

public enum ArmorType { Torse, Hat, Vizor, Shield }

public class Armor : MonoBehaviour
{
    public ArmorType type;
    public int armorIndex;

    public List<int> indexes;
    public Item[] items;

    /// <summary>
    /// Reads and writes only the top of the stack. Out-of-range values are ignored rather than
    /// clamped, so stepping past either end keeps the current piece. Initialize runs in both cases.
    /// </summary>
    public int Index
    {
        get { return indexes.LastItem(); }
        set 
        {
            if (value >= 0 && value < items.Length) {
                indexes[indexes.Count-1] = value;
            }
            Initialize();
        }
    }

    // Use this for initialization
    void Start () {
	    Initialize();
    }

    public Item CurrentItem
    {
        get { return items[Index]; }
    }

    void Awake()
    {
        foreach (var item in items)
        {
            item.parent = this;
        }

        if (type == ArmorType.Torse)
        {
            ArmorController.Instance.torse = this;
        }

        // Starts with only the base entry 0; ArmorController.LoadPlayerPrefs later rebuilds the
        // stack from saved data.
        indexes = new List<int>();
        indexes.Add(0);
        Initialize();
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void DestroyItem()
    {
        // The base entry is never popped. After a pop the stack is saved and reloaded, and the
        // newly exposed paid item gets its saved durability, or its full armor by default.
        // Assigning zero re-enters this method, so free items above the base are popped as well.
        if (indexes.Count > 1)
        {
            indexes.RemoveAt(indexes.Count - 1);
            ArmorController.Instance.SavePlayerPrefs();
            ArmorController.Instance.LoadPlayerPrefs();
            if (CurrentItem.price > 0)
            {
                CurrentItem.CurrentArmor = PlayerPrefs.GetFloat("armorHealth" + armorIndex + "_" + (indexes.Count - 1), items[indexes[indexes.Count - 1]].armor);
            }
            else
            {
                CurrentItem.CurrentArmor = 0;
            }
        }
    }

    public void Initialize()
    {
        // Torso pieces are all left as they are; other slots show only the selected piece.
        if (type != ArmorType.Torse)
        {
            // show only the selected item
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i].go != null)
                {
                    items[i].go.SetActive(i == Index);
                }
            }
        }

        // Every slot except Shield takes materials[torso.Index], so changing the torso recolors a
        // piece only when that piece is initialized again.
        if (type != ArmorType.Shield && items[Index].go != null)
        {
            var renders = items[Index].go.GetComponentsInChildren<Renderer>(true);
            foreach (var render in renders)
            {
                render.sharedMaterial = ArmorController.Instance.materials[ArmorController.Instance.torse.Index];
            }
        }


        // With nothing saved at this depth, durability defaults to the item's full armor value.
        float armor = PlayerPrefs.GetFloat("armorHealth" + armorIndex + "_" + (indexes.Count - 1), CurrentItem.armor);
        CurrentItem.CurrentArmor = armor;
    }
}
