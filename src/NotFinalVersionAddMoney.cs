/*
 * Adds a given amount to the shop's money and saves the new total under "money", while the object
 * destroys itself on Start.
 */
using UnityEngine;

public class NotFinalVersionAddMoney : MonoBehaviour
{
    void Start()
    {
			Destroy(gameObject);
    }

    public void AddMoney(int count)
    {
        ShopManager shop = FindObjectOfType<ShopManager>();
        shop.money += count;
        PlayerPrefs.SetInt("money", shop.money);
    }

    void Update()
    {
    }
}
