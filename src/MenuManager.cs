using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    [Header("GUI")]

    // открытие всплывающего окна, где меню главное
    public GameObject PopupMainMenu;
	// открытие всплывающего окна, где выбор уровней есть
	public GameObject PopupLevels;
	//открытие всплывающего окна, где настройки меню
	public GameObject PopupOptions;
	// анимацию открывания или закрывания меню можно видеть загрузки
	public GameObject TextLoading;
	//анимацию открывания или закрывания загрузки уровней
	public GameObject TextLoadingLevel;

    [Header("Кнопка Звук Вкл/Выкл")]
	// по умолчанию звук Активен, но можно отключить
	public Image ImageSoundButton;
    public Sprite SoundEnabled;
    public Sprite SoundDisabled;

    [Header("Кнопки выбора уровня")]
	// берем уровни для кнопки
    public GameObject PanelLevels;
    public GameObject LevelButton;
    public LevelButton[] LevelButtons;

    [Header("Главная камера")]
	// запускаем камеру
	public Camera CameraMain;
    public AudioListener CameraAudioListener;   // звуки окружения, можно включить или выключить
	public Animator anim;						// анимация


    [Header("Игровые параметры")]
    public int LevelMax = 6; // сколько лимитов уровня
	private float ftimer; // значение приемника таймера (приращение времени игры)

    
	public void OpenGameURL(string sURL) // открываем веб ссылку
    {
        Application.OpenURL(sURL); 
    }

	// при нажатии кнопки старта игры
    public void btnStart()
    {
        Time.timeScale = 1f; // масштаб времени

        if (PlayerPrefs.GetInt("levelMax") == 1)
        { // если доступен только один уровень
            PlayerPrefs.SetInt("levelCurrent", 1);
           TextLoading.SetActive(true); // загружаем первый уровень сразу
            Application.LoadLevel("Game");
        }
        else
        {
			// отключение попапов 
            PopupMainMenu.SetActive(false);
            PopupLevels.SetActive(true);
        }
    }

    public void btnQuit() // кнопка выхода
    {
        Application.Quit();
    }

	// при нажатии на кнопку уровня
    public void btnLevel(int n)
    {
        Debug.Log("<color=yellow><b>Уровень " + n.ToString() + " загружен</b></color>"); // пишем в консоль окружения названия каждого уровня
        Time.timeScale = 1f; // масштаб времени
        PlayerPrefs.SetInt("levelCurrent", n); // запуск уровня
        TextLoadingLevel.SetActive(true); //анимация загрузки
        Application.LoadLevel("Game"); // загрузка уровня он же сцена
    }

    // Загрузка параметров игры через файл с диска
    public void PlayerPrefsLoad()
    {
        // загружаем количество уровней
        PlayerPrefs.SetInt("levelMax", LevelMax);

        // проверка настроек по умолчанию, если нет, тогда устанавиливаем стандартные
        if (!PlayerPrefs.HasKey("sound"))
        {
            PlayerPrefs.SetInt("sound", 1);
        }
        // нет счетчика врагов его устанавливаем ноль
        if (!PlayerPrefs.HasKey("scores")) 
        {
            PlayerPrefs.SetInt("scores", 0);
        }
        // первый уровень нет текущего, значит предлагаем первый
        if (!PlayerPrefs.HasKey("levelCurrent"))
        {
            PlayerPrefs.SetInt("levelCurrent", 0);
        }
        if (!PlayerPrefs.HasKey("levelStars1")) // первый уровень всегда открыт
        {
            PlayerPrefs.SetInt("levelStars1", 0);
        }

		// цикл инициализации уровней, сколько показать для каждой
        for (int i = 1; i <= LevelMax; i++) 
        {
			// если для уровня нет записи, то он закрыт
            if (!PlayerPrefs.HasKey("levelStars" + i.ToString()))
            {
                PlayerPrefs.SetInt("levelStars" + i.ToString(), -1);
            } // уровень пройден и он не последний
			else if (PlayerPrefs.GetInt("levelStars" + i.ToString()) > 0 && i != PlayerPrefs.GetInt("levelMax"))
            {
                // открываем следующий уровень, если он закрыт
				if (PlayerPrefs.GetInt("levelStars" + (i + 1).ToString()) == -1)
                {
                    PlayerPrefs.SetInt("levelStars" + (i + 1).ToString(), 0);
                }
            }
        }

        if (LevelMax != 1) // Если уровней больше чем 1
        {
            LevelButtons = new LevelButton[LevelMax]; // Новый массив уровней на возможные действия макс значения, не более

            LevelButtons[0] = this.LevelButton.GetComponent<LevelButton>();
            for (int i = 2; i <= LevelMax; i++) // А в этом массиве мы присваиваем кнопку с номером уровня
            {
                GameObject btnObject = Instantiate(LevelButton);
                btnObject.transform.parent = PanelLevels.transform;
                btnObject.name = "btnLevel" + i.ToString();
                btnObject.GetComponent<LevelButton>().LevelNumber = i;
                btnObject.GetComponent<LevelButton>().TextLevelNumber.text = i.ToString();
                btnObject.transform.localScale = Vector3.one;
                LevelButtons[i - 1] = btnObject.GetComponent<LevelButton>(); // инициализируем
            }

            LoadLevelButtons(); // Загружаем параметры кнопок
        } 

        // Загружаем параметры включения/выключения звука
        CameraAudioListener.enabled = PlayerPrefs.GetInt("sound") == 1;
    }

    public void LoadLevelButtons()
    {
        // Для каждого уровня устанавливаем количество звезд на экране
        for (int i = 0; i < LevelMax; i++)
        {
            LevelButtons[i].SetStars(PlayerPrefs.GetInt("levelStars" + (i + 1).ToString()));
        }
	}


	// Кнопка включения/отключения звука
    public void btnSoundOnOff() 
    {
        bool flag;
        if (PlayerPrefs.GetInt("sound") == 0) // проверка на включение звука
        {
            PlayerPrefs.SetInt("sound", 1);
           flag = true;
            ImageSoundButton.sprite = SoundEnabled; // звук активный
        }
        else
        {
            PlayerPrefs.SetInt("sound", 0);
            flag = false;
            ImageSoundButton.sprite = SoundDisabled; // звук не активный
        }

        GameObject.Find("Main Camera").GetComponent<AudioListener>().enabled = flag; // выключение
    }

    void Awake() // загружаем сохраненные параметры игры
    {
        PlayerPrefsLoad();
    }

    void Update()
    {
		ftimer += Time.unscaledDeltaTime; // приращение на основе отсчета времени игры
    }
}
