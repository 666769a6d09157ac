using UnityEngine;
using UnityEngine.UI;

public class FakeLoading : MonoBehaviour
{
    public float FakeLoadingTime = 3f; // установить, сколько нужно будет ждать загружаясь в секундах
	public Image ProgressBar;
    public Text Progress;
	private float percent;
    private float time;
    private float speed;
    private float speedTimer;

    void Awake()
    {
        time = 0f; // в начале загрузка не началась
    }
    
    void Update() // меняем скорость загрузки через случайные промежутки времени
    {
        speedTimer += Time.deltaTime * Random.Range(0.25f, 1.5f);
        if (speedTimer > 1f)
        {
            speed = Random.Range(0.1f, 3f); //ставим любое рандомное число
            speedTimer = 0f;
        }
        
        time += Time.deltaTime * speed;
        percent = time / FakeLoadingTime;
        ProgressBar.fillAmount = percent;   // заполняем игру процессом загрузки
        Progress.text = "LOADING..." + ((int)(100f * percent)).ToString() + "%"; // изменяем текст где будет написано сколько процентов у нас идет загрузка
        if (time > FakeLoadingTime) // если время загрузки становится больше зарадки, то выходим в главное меню
        {
            Application.LoadLevel("Menu");
        }
    }
}
