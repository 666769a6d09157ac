/// <summary>
/// Lists mission task kinds; theft completion in Quest mode reports TaskType.Steal to
/// Mission.Progress.
/// </summary>
public enum TaskType
{
    Steal,
    Break,
    Rob,
    KnockoutCustomer,
    KillPolice,
    Boss,
    Leave,
    None
}
