/*
 * Plays a character's animations through a Mecanim Animator or, if there is none, a legacy
 * Animation component, both looked up among the children in Awake. With an Animator, SetBool and
 * SetTrigger pass straight through. Otherwise the name is matched against the actions array, and
 * the matching action fires its events and then cross-fades or queues its clip.
 */
using UnityEngine;

[System.Serializable]
public class CharacterAction
{
    public string name;
    public string animationName;
    public float speed = 1;
    public bool interrupt;
    public bool mustEnd;
    public float blendTime;
    public AnimationEvent[] events;

    /// <summary>
    /// Passes each event to MecanimHelper.SetAnimationEvent; events must not be null, because
    /// foreach over a null array throws.
    /// </summary>
    public void Act()
    {
        foreach (var evt in events)
        {
            MecanimHelper.SetAnimationEvent(evt);
        }
    }
}

public class AnimationsHelper : MonoBehaviour
{
    public Animator animator;
    public Animation animation;

    public GameObject target;

    public CharacterAction[] actions;
    public CharacterAction currentAction;

    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        animation = GetComponentInChildren<Animation>();

        if (animator != null)
        {
            target = animator.gameObject;
        }
        else if (animation != null)
        {
            target = animation.gameObject;
        }
    }

    void Update()
    {
        // Runs only in legacy mode: once the current clip stops, currentAction becomes the action
        // for the component's default clip.
        if (animator == null && !animation.IsPlaying(currentAction.animationName))
        {
            foreach (var a in actions)
            {
                if (a.animationName == animation.clip.name)
                {
                    currentAction = a;
                    break;
                }
            }
        }
    }

    // generic callers
    public void SetBool(string _name, bool value)
    {
        if (animator != null)
        {
            animator.SetBool(_name, value);
        }
        else
        {
            ApplyAction(_name);
        }
    }

    public void SetTrigger(string _name)
    {
        if (animator != null)
        {
            animator.SetTrigger(_name);
        }
        else
        {
            ApplyAction(_name);
        }
    }

    /// <summary>
    /// The name is a lookup key, not a clip name, and only the first match runs. Its events fire
    /// even if its clip ends up queued.
    /// </summary>
    void ApplyAction(string _name)
    {
        for (int i = 0, imax = actions.Length; i < imax; i++)
        {
            if (actions[i].name == _name)
            {
                actions[i].Act();

                if (PlayAnimation(actions[i]))
                {
                    currentAction = actions[i];
                }
                break;
            }
        }
    }

    /// <summary>
    /// Returns true only when the clip started at once and so becomes currentAction. Events with no
    /// target object are given the legacy Animation's object.
    /// </summary>
    bool PlayAnimation(CharacterAction action)
    {
        foreach (var evt in action.events)
        {
            if (evt.go == null)
            {
                evt.go = animation.gameObject;
            }
        }

        // An interrupting action still waits if the current one is mustEnd. For example, "Hit"
        // during a mustEnd "Attack" is queued, and speed is set only when the clip plays at once.
        if (action.interrupt && !currentAction.mustEnd)
        {
            animation[action.animationName].speed = action.speed;
            animation.CrossFade(action.animationName, action.blendTime);
        }
        else
        {
            animation.CrossFadeQueued(action.animationName, action.blendTime);
            return false;
        }
        return true;
    }
}
