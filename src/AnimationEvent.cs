using UnityEngine;

/// <summary>
/// Событие анимации: через delay секунд functionName рассылается объекту go и его детям
/// </summary>
[System.Serializable]
public class AnimationEvent
{
    public string functionName;
    public float delay;
    public GameObject go;
}
