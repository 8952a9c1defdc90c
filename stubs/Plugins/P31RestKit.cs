// Stand-in for the P31RestKit namespace of the Prime31 plugins: DailyGiftManager imports it and
// uses nothing from it. Not Prime31's code.
namespace P31RestKit
{
	// Placeholder only: a namespace exists for `using` once it holds a type. Nothing uses it.
	internal static class NamespacePlaceholder
	{
	}
}
