using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour
{

    // Ссылка на экземпляр класса
    private static ShopManager instance;
    public int money;                           // Количество денег
    public int[] weaponsPrice;                  // Список цен на оружия
    public int healthLvl;                       // Уровень здоровья
    public int damageLvl;                       // Уровень мощности удара
    public int staminaLvl;                      // Уровень энергии
    public int weaponIdInShop;                  // ид оружия в магазине
    public bool ShopIsActive;					// Открыт ли магазин
    public int smokeAmount;                    // Количество дымовых бомб
    public int potionAmount;                   // Количество бутылок с лечением

    [Header("-----=Image=-----")]
    public Sprite[] weaponsImage;               // Список спрайтов с изображением оружия
    public Image wpImage;                       // Картинка оружия
    public Image hpImageBar;                    // Картинка индикатора уровня здоровья
    public Image stImageBar;                    // Картинка индикатора уровня энергии
    public Image dmImageBar;                    // Картинка индикатора уровня мощности
    public Image moneyIcon;                     // Монета

    [Header("-----=Text=-----")]
    public Text shopMoneyText;                  // Текст с количеством денег
    public Text gameMoneyText;                  // Текст с количеством денег
    public Text wpPriceText;                    // Текст с ценой оружия
    public Text hpPriceText;                    // Текст с ценой улучшения уровня здоровья
    public Text stPriceText;                    // Текст с ценой улучшения уровня энергии
    public Text dmPriceText;                    // Текст с ценой улучшения уровня мощности удара
    public Text btnUpgradeHeath;                // Текст с надписью на кнопке
    public Text btnUpgradeStamina;              // Текст с надписью на кнопке
    public Text btnUpgradeDamage;               // Текст с надписью на кнопке
    public Text btnBuy;                         // Текст с надписью на кнопке
    public Text damageInfo;                     // Текст с силой удара оружия
    public Bar damageBar;
    public Text  smokeBombAmount;              // Текст с количеством дымовух
    public Text healthPotionAmount;            // Текст с количеством бутылок со здоровьем


    GameObject player;                          // Ссылка на игрока
	GameManager gm;	                            // Ссылка на GM
    public MissionManager mm;					// Ссылка на MM


    public Animator anim;						// Анимация кнопки закрывающей магазин
    public GameObject smoke;
    public AudioClip ss;
    public AudioClip ss2;

    [HideInInspector]
    public int gameMode;

    // Используем для получения доступа к экземпляру класса из других классов
    // Как использовать: ShopManager.Instance.money
    public static ShopManager Instance { get { if (instance == null) instance = FindObjectOfType<ShopManager>(); return instance; } }


    // Купить предмет (TRUE-если удачно, FALSE-если неудача)
    public static bool Buy(int price)
    {
        // Если количество денег достаточно
        if (Instance.money >= price)
        {
            Instance.money -= price; // Вычитаем цену из количества денег
            PlayerPrefs.SetInt("money", instance.money); // Сохраняем полученные значения
            Instance.SavePlayerPrefs(); // Сохраняем полученные значения
            return true;
        }
        else
            return false;
    }

    // Открытие/Закрытие магазина
    public void ActiveShop()
    {
        ShopIsActive = !ShopIsActive;
    }

    public void SelectMod (int mod)
    {
        PlayerPrefs.SetInt("mode", mod);
        PlayerPrefs.Save();
        GetComponent<AudioSource>().PlayOneShot(ss, .1f);
        GetComponent<AudioSource>().PlayOneShot(ss2);
    }
	
    // Используется при запуске сцены
    void Start()
    {
        gm = GetComponent<GameManager>(); // Получаем доступ к GameManager
        player = GameObject.FindGameObjectWithTag("Player"); // Получаем доступ к игроку
        LoadPlayerPrefs(); // Загружаем сохраненные значения
    }

    // Загрузка сохраненных значений
    public void LoadPlayerPrefs()
    {
        // Получаем из памяти телефона или из файла на ПК все значения
        money = PlayerPrefs.GetInt("money", 0);
        gameMode = PlayerPrefs.GetInt("mode", 0);
        smokeAmount = PlayerPrefs.GetInt("smoke");
        potionAmount = PlayerPrefs.GetInt("potion");
        player.GetComponent<playerControl>().weaponID = PlayerPrefs.GetInt("weaponID", 0);
        player.GetComponent<playerControl>().ChangeWeapon();
        for (int i = 0; i < weaponsPrice.Length; i++)
        {
            weaponsPrice[i] = PlayerPrefs.GetInt("weaponPrice" + i.ToString(), weaponsPrice[i]);
        }
        healthLvl = PlayerPrefs.GetInt("healthLvl", 0);
        damageLvl = PlayerPrefs.GetInt("damageLvl", 0);
        staminaLvl = PlayerPrefs.GetInt("staminaLvl", 0);

		// Если уровень не меню
		if(Application.loadedLevel > 0)
		{
			// Проверяем, переходили ли мы в сцену напрямую. Если да, то
			// Задаем значения по умолчанию
			if(PlayerPrefs.HasKey("kills"))
			{
				mm.needKill = PlayerPrefs.GetInt("kills", 1);
			} else {
				mm.needKill = 1;
			}
			
			if(PlayerPrefs.GetInt("needRun") == 0) mm.needRun = false; else
			mm.needRun = true;
			
			mm.spawnAmountMax = mm.needKill;
			
			if(gameMode == 1)
			{
				// Если требуется выжить
				if(mm.needRun) {
					mm.ChangeTarget();
				}else{
					mm.Spaw();
				}
			}
		}
    }

    // Сохранение всех переменных
    public void SavePlayerPrefs()
    {
        // В телефоне или в файл на ПК (в зависимости от платформы) сохраняеи все значения
        PlayerPrefs.SetInt("money", money);

        PlayerPrefs.SetInt("smoke", smokeAmount);
        PlayerPrefs.SetInt("potion", potionAmount);

        // Сохраняем ID оружия игрока и цены оружий в магазине
        PlayerPrefs.SetInt("weaponID", player.GetComponent<playerControl>().weaponID);
        for (int i = 0; i < weaponsPrice.Length; i++)
        {
            PlayerPrefs.SetInt("weaponPrice" + i.ToString(), weaponsPrice[i]);
        }

        // Количество улучшений у Игрока
        PlayerPrefs.SetInt("healthLvl", healthLvl);
        PlayerPrefs.SetInt("damageLvl", damageLvl);
        PlayerPrefs.SetInt("staminaLvl", staminaLvl);
        PlayerPrefs.Save();

        money = PlayerPrefs.GetInt("money"); // Получаем из памяти телефона или из файла на ПК значение количества денег
    }

    // Обновлениет такие окна как: информация о здоровье, количестве дамага, 
    void Update()
    {
		if (Application.loadedLevel > 0)
		{
	        gameMoneyText.text = money.ToString();
		}

		if(ShopIsActive)
		{
			healthPotionAmount.text = potionAmount.ToString();
	        int dmg = player.GetComponent<playerControl>().weapons[weaponIdInShop].damage; // Получаем из плеера урон оружия

        damageInfo.text = "DAMAGE: " + dmg.ToString(); // Записываем в поле урон оружия

        damageBar.Fill = dmg;  // устанавливаем в шкале состояния оружия сколько можем нанести урона

        shopMoneyText.text = money.ToString(); // записываем количество денег в магазине в поле Денег
        hpImageBar.fillAmount = healthLvl / 10f; // устанавливаем шкалу здоровья
        stImageBar.fillAmount = staminaLvl / 10f; // устанавливаем шкалу энергии
        dmImageBar.fillAmount = damageLvl / 10f; // устанавливаем шкалу урона

        // Если уровень здоровья не максимальный, то показываем цену улучшнеия
        if (healthLvl < 10)
        {
            hpPriceText.gameObject.SetActive(true); // получаем объект с ценой и включаем его
            hpPriceText.text = "PRICE: " + (100 + (healthLvl * 50)).ToString(); // записываем в него цену
            btnUpgradeHeath.text = "UPGRADE"; // записываем текст
        }
        else // иначе отключаем объект и заменяем текст на "MAX"
        {
            hpPriceText.gameObject.SetActive(false);
            hpPriceText.text = " ";
            btnUpgradeHeath.text = "MAX";
        }

        // Если уровень энергии не максимальный, то показываем цену улучшнеия
        if (staminaLvl < 10)
        {
            stPriceText.gameObject.SetActive(true);// получаем объект с ценой и включаем его
            stPriceText.text = "PRICE: " + (100 + (staminaLvl * 20)).ToString(); // записываем в него цену
            btnUpgradeStamina.text = "UPGRADE"; // записываем текст
        }
        else // иначе отключаем объект и заменяем текст на "MAX"
        {
            stPriceText.gameObject.SetActive(false);
            stPriceText.text = " ";
            btnUpgradeStamina.text = "MAX";
        }

        // Если уровень урона не максимальный, то показываем цену улучшнеия
        if (damageLvl < 10)
        {
            dmPriceText.gameObject.SetActive(true);// получаем объект с ценой и включаем его
            dmPriceText.text = "PRICE: " + (100 + (damageLvl * 50)).ToString(); // записываем в него цену
            btnUpgradeDamage.text = "UPGRADE"; // записываем текст
        }
        else // иначе отключаем объект и заменяем текст на "MAX"
        {
            dmPriceText.gameObject.SetActive(false);
            dmPriceText.text = " ";
            btnUpgradeDamage.text = "MAX";
        }

        // Если цена оружия не 0, то оружия не куплено и отображаем его цену
        if (weaponsPrice[weaponIdInShop] > 0)
        {
            wpPriceText.text = "PRICE: " + weaponsPrice[weaponIdInShop].ToString();
            moneyIcon.gameObject.SetActive(true); // Активируем иконку денег
            btnBuy.text = "BUY";  // записываем текст
            btnBuy.transform.parent.GetComponent<Button>().interactable = true; // делаем кнопку куплена интрактивной
            btnBuy.color = new Color(btnBuy.color.r, btnBuy.color.g, btnBuy.color.b, 1f);
        }
        else // иначе если куплено
        {
            wpPriceText.text = "BOUGHT";
            moneyIcon.gameObject.SetActive(false); // деактивируем иконку денег
            if (weaponIdInShop != player.GetComponent<playerControl>().weaponID) // если ид для покупки не совпадает с ид игрока
            {
                btnBuy.text = "SELECT";
                btnBuy.color = new Color(btnBuy.color.r, btnBuy.color.g, btnBuy.color.b, 1f);
                btnBuy.transform.parent.GetComponent<Button>().interactable = true;
            }
            else
            {
                btnBuy.text = "SELECTED";
                btnBuy.color = new Color(btnBuy.color.r, btnBuy.color.g, btnBuy.color.b, .5f);
                btnBuy.transform.parent.GetComponent<Button>().interactable = false;
            }
        }
		}
    }

    // Покупка предметов
    public void BuyItem(int id)
    {
        // Проверяем ID предмета
        if (id == 0)
        {
            if (money >= 150)
            {
                money -= 150;
                potionAmount ++;
                SavePlayerPrefs();
                LANRIDORFlurry.Instance.pSetEventStr("buyHealthPotion");
            }
        }

        else
        {
            if (money >= 100) // Если хватает денег
            {
                money -= 100;
                smokeAmount ++;
                SavePlayerPrefs(); // Сохраняем полученные значения
                LANRIDORFlurry.Instance.pSetEventStr("buySmokeBomb");
            }
        }
    }


    // Функция вызывается при нажатии на кнопку магазин
    public void OpenShop()
    {
        weaponIdInShop = PlayerPrefs.GetInt("weaponID"); // в переменную ид оружия в магазине записывается ид оружия игрока
        wpImage.sprite = weaponsImage[weaponIdInShop]; // в картинку оружия в магазине записывается картинка оружия в магазине по id 
        if (weaponsPrice[weaponIdInShop] > 0) // если цена оружия в магазине больше 0, то оружие можно купить
        {
            wpPriceText.text = "PRICE: " + weaponsPrice[weaponIdInShop].ToString(); // устанавливаем в тексте о цене оружия 
            moneyIcon.gameObject.SetActive(true); // включаем иконку монеты
            btnBuy.text = "BUY"; // устанавливаемт екст на кнопке на купить
        }
        else // иначе оружие куплено
        {
            btnBuy.text = "SELECT"; // устанавилваем текст на кпоке на выбрать
            wpPriceText.text = "SELECT"; // заменяем цену текст на выбрать
            moneyIcon.gameObject.SetActive(false); // отключаем иконку монеты
        }
    }

    public void CloseShop()
    {
        int ads = PlayerPrefs.GetInt("shopClosedTimes") + 1;
        if (ads % 3 == 0)
        {
            StartCoroutine(DelayedAds(4f));
        }

        PlayerPrefs.SetInt("shopClosedTimes", ads);
    }

    public IEnumerator DelayedAds(float delay)
    {
        yield return new WaitForSeconds(delay);
        GBNHZshow.Instance.ShowNow();
    }

    // Метод уаствующий в изменении характеристик Хп,Уровняя стамины,Урона в звисимости от id которые получает
    public void UpgradeStat(int id)
    {
        if (id == 0) // если id равно 0, то улучшаем уровень здоровья
        {
            if (healthLvl < 10 && money >= 100 + healthLvl * 50) // если уровень здоровья меньше 10 и денег хватает на улучшение, то
            {
                money = money - (100 + healthLvl * 50); // отнимаем из денег стоимость сдерованную нашему уровню
                healthLvl += 1; // увеличиваем уровень здоровья на 1
                SavePlayerPrefs(); // сохраняем состояние 
                player.GetComponent<playerControl>().UpdateStats(); // обновляем состояния
                player.GetComponent<playerControl>().healthCurrent = player.GetComponent<playerControl>().healthMaximum; // в игроке состояния здровья полностью востановлены
                LANRIDORFlurry.Instance.pSetEventKeyVal("Upgrade Health", " lvl = " + healthLvl.ToString());
            }
        }
        else if (id == 1) // если id равно 1, то улучшаем состояния энергии по аналогии с прошлым
        {
            if (staminaLvl < 10 && money >= 100 + staminaLvl * 20)
            {
                money = money - (100 + staminaLvl * 20);
                staminaLvl += 1;
                SavePlayerPrefs();
                player.GetComponent<playerControl>().UpdateStats();
                player.GetComponent<playerControl>().energyCurrent = player.GetComponent<playerControl>().energyMaximum;
                LANRIDORFlurry.Instance.pSetEventKeyVal("Upgrade Stamina", " lvl = " + staminaLvl.ToString());
            }
        }
        else if (id == 2) // если id равно 2, то улучшаем состояния урона по аналогии с прошлым
        {
            if (damageLvl < 10 && money >= 100 + damageLvl * 50)
            {
                money = money - (100 + damageLvl * 50);
                damageLvl += 1;
                SavePlayerPrefs();
                player.GetComponent<playerControl>().UpdateStats();
                LANRIDORFlurry.Instance.pSetEventKeyVal("Upgrade Damage", " lvl = " + damageLvl.ToString());
            }
        }
    }

    // Метод для заполнения в окошке магазина оружий. side- указывает какое оружия выбирает игрок
    public void ChangeWeapon(int side)
    {
        weaponIdInShop += side; // увеличиваем ид
        // если выход за пределы массива в +, то устанавливаем ид 0
        if (weaponIdInShop >= weaponsPrice.Length)
        {
            weaponIdInShop = 0;
        }
        // если выход за пределы массива в -, то устанавливаем макс ид
        if (weaponIdInShop < 0)
        {
            weaponIdInShop = weaponsPrice.Length - 1;
        }
        wpImage.sprite = weaponsImage[weaponIdInShop]; // Заполняем текущее состояние в магазине
        SavePlayerPrefs(); // Сохраняем полученные значения
    }

    // Метод уоторый проверяет можно ли купить оружие и делает это
    public void BuyWeapon()
    {
		if (money >= weaponsPrice[weaponIdInShop]) // проверяем достаточно ли денег
		{
			// если да отнимаем у нашей игры деньги. Меняем оружие игрока. Устанавлиаем цену оружия равной 0, значит оружие куплено
			money -= weaponsPrice[weaponIdInShop];
			player.GetComponent<playerControl>().weaponID = weaponIdInShop;
			player.GetComponent<playerControl>().ChangeWeapon();
			weaponsPrice[weaponIdInShop] = 0;
			LANRIDORFlurry.Instance.pSetEventKeyVal ("Buy Item","id = "+weaponIdInShop.ToString());
			SavePlayerPrefs(); // Сохраняем полученные значения
		}
    }
}
