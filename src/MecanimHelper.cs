using UnityEngine;
using System.Collections;

//Вспомогательный класс для работы с аниматорами
public class MecanimHelper : MonoBehaviour {

	private static MecanimHelper instance;

	//Создаем инстанс объекта
	public static MecanimHelper Instance()
	{
		// Created on first use so the static helpers always have an object to run their coroutines
		// on.
		if (instance == null)
		{
			GameObject go = new GameObject("MecanimHelper", typeof(MecanimHelper));
			MecanimHelper mh = go.GetComponent<MecanimHelper>();
			// Awake stores this object as the instance, so later calls reuse it.
			mh.Awake ();
			return mh;
		}
		else
			return instance;
	}

	//ассоциируем с инстансом свой скрипт
	void Awake()
	{
		instance = this;
	}

	//метод который включает анимацию и выключает её после окончания анимации
	public static void SetFinitAnimation(Animator animator, string _name)
	{
		SetFinitAnimation (animator, _name, true);
	}

	/// <summary>
	/// Sets the bool now and its opposite after 0.1 seconds, so it acts as a one-shot pulse:
	/// "attack" is true now and false 0.1 s later.
	/// </summary>
	public static void SetFinitAnimation(Animator animator, string _name, bool _value)
	{
		if (instance == null)
		{
			Instance ();
		}

		//включаем анимацию
		animator.SetBool (_name, _value);

		//настраиваем структура которая будет содержать нужные параметры для изменения анимации
		AnimToSet animtoset = new AnimToSet ();
		animtoset.animator = animator;
		animtoset.name = _name;
		animtoset.boolValue = !_value;

		//вызываем корутину которая выключит анимацию по истечении заданого времени
		instance.StartCoroutine (instance.ChangeAnimState (animtoset, 0.1f));
	}

	/// <summary>
	/// Same pulse as above, but the bool flips back after the caller's delay.
	/// </summary>
	public static void SetFinitAnimation(Animator animator, string _name, bool _value, float delay)
	{
		if (instance == null)
		{
			Instance ();
		}

		//включаем анимацию
		animator.SetBool (_name, _value);

		//настраиваем структура которая будет содержать нужные параметры для изменения анимации
		AnimToSet animtoset = new AnimToSet ();
		animtoset.animator = animator;
		animtoset.name = _name;
		animtoset.boolValue = !_value;

		//вызываем корутину которая выключит анимацию по истечении заданого времени
		instance.StartCoroutine (instance.ChangeAnimState (animtoset, delay));
	}

	public static void SetAnimationEvent(AnimationEvent animationEvent)
	{
		Instance ().StartCoroutine (Instance ().ApplyEvent (animationEvent));
	}

	/// <summary>
	/// Waits the event's delay, then sends functionName to its object and all of its children.
	/// </summary>
	IEnumerator ApplyEvent(AnimationEvent animationEvent)
	{
		yield return new WaitForSeconds (animationEvent.delay);
		animationEvent.go.BroadcastMessage (animationEvent.functionName);
	}

	//корутина которая меняет значение анимации по истечении заданного времени
	IEnumerator ChangeAnimState(AnimToSet animToSet, float time)
	{
		yield return new WaitForSeconds (time);
		// The animator may have been destroyed during the wait; Unity's null check catches that.
		if (animToSet.animator != null)
		{
			animToSet.animator.SetBool (animToSet.name, animToSet.boolValue);
		}
	}
}
