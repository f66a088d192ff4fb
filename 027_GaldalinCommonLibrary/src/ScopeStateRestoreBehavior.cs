namespace Galdalin.CommonLibrary;

/// <summary>
/// Chooses whether a scope restores its saved state or the default one.
/// </summary>
public enum ScopeStateRestoreBehavior
{
	SavedState,
	DefaultState
}
