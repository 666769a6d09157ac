/*
 * Every frame, shows btn1 and btn2 while any object in menu is active and hides both otherwise.
 * SetActive is called only when a button's state actually needs to change.
 */
using UnityEngine;

public class ShowHide : MonoBehaviour
{
    public GameObject[] menu;
    public GameObject btn1;
    public GameObject btn2;

    private bool anyMenuShown = false;
    private int i = 0;

    // Update is called once per frame
    void Update()
    {
        anyMenuShown = false;
        foreach (GameObject g in menu)
        {
            if (g.activeSelf)
            {
                anyMenuShown = true;
            } 
        }

        if (anyMenuShown)
        {
            if (!btn1.activeSelf)
                btn1.SetActive(true);

            if (!btn2.activeSelf)
                btn2.SetActive(true);
        } else
        {
            if (btn1.activeSelf)
                btn1.SetActive(false);

            if (btn2.activeSelf)
                btn2.SetActive(false);
        }
    }
}
