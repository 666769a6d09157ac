/*
 * Runs the armor shop screen. When enabled, it saves the player's pose and the camera's rotation,
 * moves both to the shop points and turns off the follow camera. When disabled, it puts them back
 * and reloads the saved armor, so previews that were not bought revert. Next and Prev change which
 * piece a slot previews. BuyItem pushes the previewed piece onto that slot's stack, and UpdateGUI
 * refreshes the texts and bars after each action.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmorShop : MonoBehaviour
{
    public ArmorController armorController;
    public Text[] buyTexts;
    public Text[] boughtTexts;
    public Bar mainBar;
    public Bar shopBar;

    private Transform player;
    private Vector3 playerPos;
    private Quaternion playerRot;
    private FollowIzometr cam;
    private Quaternion camRot;

    // Use this for initialization
    void Awake()
    {
        armorController = ArmorController.Instance;
        player = playerControl.Instance.transform;
        // Takes the second Bar found, counting mainBar itself and any inactive children.
        shopBar = mainBar.GetComponentsInChildren<Bar>(true)[1];
    }

    void OnEnable()
    {
        armorController = ArmorController.Instance;
        LoadPrefs();
        playerPos = player.position;
        playerRot = player.rotation;
        player.position = GamePointsManager.Instance.playerShopPos.position;
        player.rotation = GamePointsManager.Instance.playerShopPos.rotation;

        if (cam == null)
        {
            cam = Camera.main.GetComponent<FollowIzometr>();
        }
        camRot = cam.transform.rotation;
        cam.enabled = false;
        cam.transform.position = GamePointsManager.Instance.camShopPos.position;
        cam.transform.rotation = GamePointsManager.Instance.camShopPos.rotation;
        UpdateGUI();

        playerControl.Instance.animationsHelper.animation.Play("idle");
    }

    void OnDisable()
    {
        player.position = playerPos;
        player.rotation = playerRot;
        armorController.LoadPlayerPrefs();
        for (int i = 0; i < armorController.armor.Length; i++)
        {
            armorController.armor[i].Initialize();
        }

        cam.transform.rotation = camRot;
        cam.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void LoadPrefs()
    {
        for (int i = 0; i < armorController.armor.Length; i++)
        {
            var ar = armorController.armor[i];
            // The owned count is the stack depth minus the base entry.
            boughtTexts[i].text = (ar.indexes.Count - 1).ToString();
        }
    }

    /// <summary>
    /// The previewed piece at the top of the stack is the one priced and, if paid for, pushed
    /// again.
    /// </summary>
    public void BuyItem(int index)
    {
        var ar = armorController.armor[index];
        var item = ar.CurrentItem;
        int lastIndex = ar.indexes.LastItem();

        // save current indexes
        int[] inds = new int[armorController.armor.Length];
        // Remembers every slot's previewed index, because LoadPlayerPrefs below throws away
        // unsaved previews.
        for (int i = 0; i < inds.Length; i++)
        {
            inds[i] = armorController.armor[i].indexes.LastItem();
        }

        // The reload first undoes the preview's overwrite of the top entry, so the purchase goes
        // on top of the real stack. For example, saved [0,3] while previewing 5 becomes [0,3,5],
        // with full durability saved at depth 2.
        if (ShopManager.Buy(item.price))
        {
            armorController.LoadPlayerPrefs();
            ar.indexes.Add(lastIndex);
            float hp = ar.items[lastIndex].armor;
            PlayerPrefs.SetFloat("armorHealth" + index + "_" + (ar.indexes.Count - 1), hp);
            ar.items[ar.indexes.LastItem()].CurrentArmor = hp;
            armorController.SavePlayerPrefs();
        }

        // Reloads whether or not the purchase succeeded, then reapplies each preview. After a
        // failed purchase, [0,3] goes back to showing [0,5] in memory only.
        armorController.LoadPlayerPrefs();

        // restore in indexes
        for (int i = 0; i < inds.Length; i++)
        {
            armorController.armor[i].Index = inds[i];
        }
        for (int i = 0; i < inds.Length; i++)
        {
            armorController.armor[i].Initialize();
        }
        UpdateGUI();
    }

    public void NextItem(int index)
    {
        // Index ignores out-of-range values, so this stops at the ends instead of wrapping. All
        // slots are reinitialized because the torso index sets every slot's material.
        armorController.armor[index].Index++;
        foreach (var ar in armorController.armor)
        {
            ar.Initialize();
        }
        UpdateGUI();
    }

    public void PrevItem(int index)
    {
        armorController.armor[index].Index--;
        foreach (var ar in armorController.armor)
        {
            ar.Initialize();
        }
        UpdateGUI();
    }

    public void UpdateGUI()
    {
        for (int i = 0; i < armorController.armor.Length; i++)
        {
            buyTexts[i].text = armorController.armor[i].CurrentItem.price + "\nBuy";
            buyTexts[i].transform.parent.gameObject.SetActive(true);
            boughtTexts[i].text = (armorController.armor[i].indexes.Count - 1).ToString();
        }

        // Adds up durability of paid pieces only. Each bar shows hp/3.3 cells, truncated; for
        // example, 50 gives 15, and every cell is lit once that exceeds the bar's size.
        float hp = 0;
        foreach (var a in ArmorController.Instance.armor)
        {
            if (a.CurrentItem.price > 0)
            {
                hp += a.CurrentItem.CurrentArmor;
            }
        }

        mainBar.Fill = (int)(hp / 3.3f);
        shopBar.Fill = (int)(hp / 3.3f);
    }
}
