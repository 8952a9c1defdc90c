/// <summary>
/// One entry of YieldDelegateCtrl's queue: the seconds left before callBack runs.
/// </summary>
public class DelegateAttribute
{
	public float timeDuration;
	public DelegateAttributeCallBack callBack;
}
