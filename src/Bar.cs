/*
 * Setting Fill turns on the first Fill objects in childsBgs and hides the rest. For example, 3
 * shows cells 0 to 2; negative values hide all of them.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(GridLayoutGroup))]
public class Bar : MonoBehaviour
{
    private int fill;
    public GameObject[] childsBgs;
    public int total = 10;

    public int Fill
    {
        get
        {
            return fill;
        }
        set
        {
            fill = value;
            for (int j = 0; j < childsBgs.Length; j++)
            {
                childsBgs[j].SetActive(j < fill);
            }
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
