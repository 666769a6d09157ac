/*
 * Shows a floating "+N" money label. ShowAddedMoney restarts a coroutine that moves the text back
 * to its start position, shows the amount in opaque white, then raises and fades it every frame
 * until it is invisible. Awake stores the instance, the Text component and the starting local
 * position, so it must run before any ShowAddedMoney call.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LootDisplay : MonoBehaviour
{
    public static LootDisplay Instance
    {
        get
        {
            return instance;
        }
    }

    private static LootDisplay instance;

    private Text addedMoney;

    public Vector3 startPos;
    private Coroutine addedMoneyCoroutine;

    private void Awake()
    {
        instance = this;
        addedMoney = GetComponent<Text>();

        startPos = transform.localPosition;
    }

    public void ShowAddedMoney(int count)
    {
        // Stopping the previous run keeps two fades from driving the same label at once.
        if (addedMoneyCoroutine != null)
        {
            StopCoroutine(addedMoneyCoroutine);
        }

        addedMoneyCoroutine = StartCoroutine(ShowAddedMoneyCoroutine(count));
    }

    private IEnumerator ShowAddedMoneyCoroutine(int count)
    {
        transform.localPosition = startPos;
        addedMoney.text = "+" + count;
        var color = Color.white;
        addedMoney.color = color;

        while (addedMoney.color.a > 0)
        {
            yield return 0;

            // Alpha drops by 0.5 per second, so the fade takes about 2 seconds and the label rises
            // by up to 50 units. For example, at alpha 0.5 it sits 25 units above its start.
            transform.localPosition = startPos + Vector3.up * 50f * (1f - color.a);
            color.a -= Time.deltaTime * .5f;
            addedMoney.color = color;
        }
    }
}
