namespace Galdalin.CommonLibrary;

/// <summary>
/// Chooses whether a scope restores its saved state or the default one.
/// </summary>
public enum ScopeStateRestoreBehavior
{
	SavedState,
	DefaultState,
	// Restores on dispose the state captured at the start (058's scopes): the saved state.
	OnDispose = SavedState,
	// 037's scopes ask to restore the original state on dispose: the saved state.
	Original = SavedState,
	Restore = SavedState,
	// 085's link drill-down reverts the events setting to the saved state when its scope ends.
	Revert = SavedState
}
