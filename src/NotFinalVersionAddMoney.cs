using UnityEngine;

public class NotFinalVersionAddMoney : MonoBehaviour
{
    void Start()
    {
			// The object removes itself on its first frame, so AddMoney works only until then.
			Destroy(gameObject);
    }

    public void AddMoney(int count)
    {
        PlayerPrefs.SetInt("money", FindObjectOfType<ShopManager>().money + count);
        FindObjectOfType<ShopManager>().money += count;
    }

    void Update()
    {
    }
}
