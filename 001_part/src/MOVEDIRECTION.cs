/// <summary>
/// Direction of a scene change. GUIPause_next passes a random number from 0 to 6 and
/// GameSceneControl.AddNextScene ignores it, so no value is named.
/// </summary>
public enum MOVEDIRECTION
{
}
