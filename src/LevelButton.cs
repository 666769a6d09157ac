using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
    public int LevelNumber; // номер уровня

    // текст с номером уровня
    public Text TextLevelNumber;

	// спрайты у кнопки на выбор уровня, когда уровень доступен, сразу спрайт, когда не доступен, другой спрайт
	public Sprite SpriteButtonOpened;
    public Sprite SpriteButtonLocked;

    // звездочки
    public GameObject[] StarsOpened;
    public GameObject[] StarsLocked;

    // при загрузке уровня
    public void LoadLevel()
    {
		// масштаб времени в единицу (идет течение времени игры), в одну строку 
        Time.timeScale = 1f; 
        PlayerPrefs.SetInt("levelCurrent", LevelNumber); // текущий уровень получается из номер уровня
        Debug.Log("<color=yellow><b>Уровень " + LevelNumber.ToString() + " загружен</b></color>"); // Пишем номер уровня
        Application.LoadLevel("Game"); // запускаем сцену
    }

    // устанавливаем вид кнопки и количество звезд уровня
    public void SetStars(int n)
    {				
        if (n == -1) // -1 означает недоступных уровень
        {
            GetComponent<Image>().sprite = SpriteButtonLocked; // меняем спрайт на Лочед

            for (int i = 0; i < 3; i++)
            {
                StarsOpened[i].SetActive(false); // отключение открытой звездничку
                StarsLocked[i].SetActive(false); // отключение закрытой звездочки
            }

            GetComponent<Button>().enabled = false; // отключение кнопки
            TextLevelNumber.text = string.Empty; // обнуление происходит в текстовом поле, в надписи, стираем надпись
        }
        else
        {
            GetComponent<Image>().sprite = SpriteButtonOpened; // Меняем спрайт кнопки

            for (int i = 0; i <= n - 1; i++)
            {
                StarsLocked[i].SetActive(false); // закрытую зварду отключаем
            }
            for (int i = 0; i < n; i++)
            {
                StarsOpened[i].SetActive(true);// открытую зварду включаем
            }
            for (int i = n; i < 3; i++)
            {
                StarsOpened[i].SetActive(false);// остальные открытые звезды отключаем
            }

            TextLevelNumber.text = LevelNumber.ToString(); // отображаем номер уровня
        }
    }
}
