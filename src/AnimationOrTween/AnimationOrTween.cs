/*
 * Shared enums for playback direction, for when to enable or disable an object around playback,
 * and for which input event starts it; Reverse is -1, Toggle 0 and Forward 1.
 */
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction
	{
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
	}

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
        IgnoreDisabledState = 2,
    }

    public enum Trigger
    {
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
    }
}
