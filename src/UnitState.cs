/// <summary>
/// Declares UnitState with no members, so its instances carry no state or behavior.
/// </summary>
public class UnitState
{

}
