/*
 * Moves buttons sideways to fit the screen's aspect ratio. Awake records their starting positions,
 * and ResizeGUI scales each x by the current aspect divided by the w:h aspect, keeping y and z.
 * For example, 16:9 against 4:3 multiplies x by about 1.33. Pressing U reapplies it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Resizer : MonoBehaviour {
    public GameObject[] btn;
    
    private Vector3[] vbtn;
    private float cw; // текущая ширина экрана
    private float ch; // текущая высота
    private float ck; // коэффициент цв/цш
    public float w = 4; // основная ширина
    public float h = 3; // основная высота
    private float k = 1; // коэффициент ш/в

    // Размещение
    public void ResizeGUI()
    {
        k = w / h;
        cw = Screen.width;
        ch = Screen.height;
        ck = cw / ch;

        

        for (int i = 0; i < btn.Length; i++)
        {           
            btn[i].transform.position = new Vector3(vbtn[i].x * ck / k, vbtn[i].y,vbtn[i].z);
        }       
    }

    public void Awake()
    {
        vbtn = new Vector3[btn.Length];

        for (int i = 0; i < btn.Length; i++)
        {
            vbtn[i] = btn[i].transform.position;
        }

        ResizeGUI();
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.U))
            ResizeGUI();
    }
}
