using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class GameManager : MonoBehaviour
{
    // Ссылка на экземпляр класса
    private static GameManager instance;

    [Header("Игровые параметры")]
    public int ScoresOnCurrentLevel = 0; // количество набранных очков на текущем уровне

    [Header("GUI")]
    public GameObject PopupPause; // всплывающее окно паузы
    public GameObject PopupWin; // всплывающее окно с победой. Имеет 2 звезды или 3
    public GameObject PopupLose; // всплывающее окно о проигрыше
    public GameObject PopupShop; // окно магазина
    public GameObject[] StarsEnabled; // включенные звезды
    public GameObject[] StarsDisabled; // выключенные звезды
    public Text TextScores; // значением количество пройденных очков которые мы взяли у противников
    public Text winText;
    public Text goldEarnedText;

    [Header("-----=Level=-----")]
    public GameMode gameMode = GameMode.Quest; // режим игры (сюжет или выживание)

    public int levelCurrent; // текущий уровень
    public int levelMax; // количество максимально доступных пройденых уровней

    public GameObject[] levelArray; // массив уровней

    public AudioClip[] musics; // музыка в игре
    public AudioSource soundManager; // источник звуковых эффектов
    public AudioClip[] sounds; // массив звуковых эффектов

    public int gameDifficulty; // сложность игры
	private float ftimer; // таймер
	public playerControl pl; // ссылка на игрока

    // Используем для получения доступа к экземпляру класса из других классов
    // Как использовать: GameManager.Instance
    public static GameManager Instance { get { if (instance == null) instance = FindObjectOfType<GameManager>(); return instance; } }
    public void OpenGameURL(string sURL)
    {
        Application.OpenURL(sURL); // открывает веб ссылку. Имеется и на Андроид и на ios!!!
    }

    // Нажатие на кнопку старта заново
    public void ButtonRestart()
    {
        ResetDifficulty(); // сбрасываем сложность
        Time.timeScale = 1f; // время течет нормально
        Application.LoadLevel("Game");
    }

    public void ButtonNextLevel() // для перехода на следующий уровень
    {
        Debug.Log("<color=yellow><b>Уровень " + (PlayerPrefs.GetInt("levelCurrent") + 1).ToString() + " загружен</b></color>");
        Time.timeScale = 1f;
        if (PlayerPrefs.GetInt("levelCurrent") < PlayerPrefs.GetInt("levelMax"))
        {
            PlayerPrefs.SetInt("levelCurrent", PlayerPrefs.GetInt("levelCurrent") + 1);
        }
        Application.LoadLevel("Game");
    }

    // проигрываем звук у объекта с заданным именем
    public void SoundPlay(string s)
    {
        GameObject.Find(s).GetComponent<AudioSource>().Play();
    }

    // нажатие на кнопку главное меню
    public void ButtonMainMenu()
    {
        Time.timeScale = 1f;
        Application.LoadLevel("Menu");
    }

    // нажатие на кнопку паузы
    public void ButtonPause(bool pauseOn)
    {
        if (pauseOn) // если на паузу, то замораживаем игра, активируем всплывающее окошко Пауза, отображаем рекламу
        {
            Time.timeScale = 0f;
            PopupPause.SetActive(true);

            int ads = PlayerPrefs.GetInt("pauseAds") + 1;
            if (ads % 3 == 0)
            {
                GBNHZshow.Instance.ShowNow();
            }

            PlayerPrefs.SetInt("pauseAds", ads);
        }
        else // иначе (убираем паузу)
        {
            Time.timeScale = 1f;
            PopupPause.SetActive(false);
        }
    }

    // нажатие на кнопку магазина, замораживаем игру
    public void ButtonShop()
    {
        Time.timeScale = 0f;
    }

    public IEnumerator DelayedAds(float delay) // показываем рекламу с задержкой
    {
        yield return new WaitForSeconds(delay);
        GBNHZshow.Instance.ShowNow();
    }

    // метод срабавыает при выигрыше
    public void Win()
    {
        int diff = PlayerPrefs.GetInt("difficulty", 1);
        PlayerPrefs.SetInt("difficulty", diff + 1);
        if (diff >= 4 && diff % 2 == 0)
        {
            GBNHZshow.Instance.ShowNow();
        }

        Time.timeScale = 0f;// замораживаем игру

        int stars = 0;
        PlayerPrefs.SetInt("scores", PlayerPrefs.GetInt("scores") + ScoresOnCurrentLevel);
        PopupWin.SetActive(true);

        // от количества здоровья ставим по статистике звездочки
        if (playerControl.Instance.healthCurrent == playerControl.Instance.healthMaximum)
        {
            stars = 3;
        }
        else
        {
            stars = 2;
        }
        ShopManager sm = FindObjectOfType<ShopManager>();
        sm.money += PlayerPrefs.GetInt("difficulty") * 50;
        sm.SavePlayerPrefs();

        // активируем только нужное кол-во звезд
        for (int i = 0; i < stars; i++)
        {
            StarsEnabled[i].SetActive(true);
            StarsDisabled[i].SetActive(false);
        }
        // деактивируем нужное кол-во
        for (int i = stars; i < 3; i++)
        {
            StarsEnabled[i].SetActive(false);
            StarsDisabled[i].SetActive(true);
        }

        if (PlayerPrefs.GetInt("levelStars" + PlayerPrefs.GetInt("levelCurrent").ToString()) < stars)
        {
            PlayerPrefs.SetInt("levelStars" + PlayerPrefs.GetInt("levelCurrent").ToString(), stars);
        }

        winText.text = "Challenge " + (PlayerPrefs.GetInt("difficulty") - 1) + " completed!";
        goldEarnedText.text = "You've earned " + PlayerPrefs.GetInt("difficulty") * 50 + " gold";
    }

    // метод срабатывает при проигрыше
    public void Lose()
    {
        Time.timeScale = 0f; // игра замерзает
    }

	// метод выполняется при загрузке скрипта, до Start
    void Awake()
    {
        Time.timeScale = 1f; // время течет нормально
        ScoresOnCurrentLevel = 0; // очков у нас на начале уровня ноль
        levelCurrent = PlayerPrefs.GetInt("levelCurrent", 0); // текущий уровень получает свое значение из файла
		levelCurrent = 1; // устанавливаем принудительно первый уровень
        gameMode = (GameMode)PlayerPrefs.GetInt("mode", 0); // режим, выбранный в магазине (SelectMod)
    }


	// Метод срабатывающий в момент старта
    void Start()
    {
        GetComponent<AudioSource>().PlayOneShot(musics[Random.Range(0,musics.Length)]); // проигрываем случайно выбранный трек из музыки
    }

    // сброс
    public void ResetDifficulty()
    {
        PlayerPrefs.SetInt("difficulty", 1);
    }

	// обновление состояний, перемежение объектов, запуск методов, запуск треков
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftShift)) // если нажата клавиша Левый Шифт, то запускаем метод из плеера... для новой жизни...
        {
            pl.NewLife();
        }

        if (!GetComponent<AudioSource>().isPlaying) //если трек не играет, то запускаем его
        {
            GetComponent<AudioSource>().PlayOneShot(musics[Random.Range(0, musics.Length)]); // проигрываем случайно выбранный трек из музыки
        }

        TextScores.text = ScoresOnCurrentLevel.ToString(); // выводим результат
		ftimer +=  Time.unscaledDeltaTime; // накапливаем время без учета масштаба времени
    }

    // проиграть звук
    public void PlaySound(int idSound, float val)
    {
        soundManager.PlayOneShot(sounds[idSound], val);
    }
}
